/*
 * Configures the voltage variant of an analog output: AttachParameters attaches the same eight
 * parameter types as the current variant to the inherited DeviceModel, with voltage titles and a
 * symmetric -11 to 11 range. Unlike the current variant, no parameter here is given a unit. The
 * alarm level shares the same negative lower bound as the other signal levels. The source states
 * and the process-value setup match the current variant code for code.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.SELTETOR.DeviceModelAdditions;

public class VoltageAnalogOutputAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// Symmetric bounds applied to every voltage-level parameter, the alarm level included.
    /// </summary>
    private const float OutputVoltageMinRange = -11;
    private const float OutputVoltageMaxRange = 11;

    public override void AttachParameters()
    {
        DeviceModel
            .AttachParameter<AnalogOutputMinValidVoltageParameter>()
            .WithTitle("Min. voltage")
            .WithMinLimit(OutputVoltageMinRange)
            .WithMaxLimit(OutputVoltageMaxRange);


        DeviceModel
            .AttachParameter<AnalogOutputMaxValidVoltageParameter>()
            .WithTitle("Max. voltage")
            .WithMinLimit(OutputVoltageMinRange)
            .WithMaxLimit(OutputVoltageMaxRange);

        // The alarm level gets only the range here, with no title.
        DeviceModel
            .AttachParameter<AnalogOutputAlarmVoltageParameter>()
            .WithMinLimit(OutputVoltageMinRange)
            .WithMaxLimit(OutputVoltageMaxRange);

        // Both analog-signal parameters share the V_Output_2PointScaler variable id with the two
        // process-value parameters below.
        DeviceModel
            .AttachParameter<AnalogOutputMinValueFloatParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Analog signal 1")
            .WithMinLimit(OutputVoltageMinRange)
            .WithMaxLimit(OutputVoltageMaxRange);

        DeviceModel
            .AttachParameter<AnalogOutputMaxValueFloatParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Analog signal 2")
            .WithMinLimit(OutputVoltageMinRange)
            .WithMaxLimit(OutputVoltageMaxRange);


        // Same code-to-source table as the current variant: codes 0, 1 and 3 to 7, with no state
        // for code 2.
        DeviceModel
            .AttachParameter<AnalogOutputSourceParameter>()
            .WithState(new DeviceState(0, AnalogOutputSourceParameter.States.AbsolutePressure))               // = $NP0x0
            .WithState(new DeviceState(1, AnalogOutputSourceParameter.States.SealPressure))       // = $NP0x1
            .WithState(new DeviceState(3, AnalogOutputSourceParameter.States.DifferentialPressure))      // = $NP0x3
            .WithState(new DeviceState(4, AnalogOutputSourceParameter.States.LevelInterfaceCenter))      // = $NP0x4
            .WithState(new DeviceState(5, AnalogOutputSourceParameter.States.LevelInterfaceLimit))      // = $NP0x5
            .WithState(new DeviceState(6, AnalogOutputSourceParameter.States.LevelInterfaceTdr))      // = $NP0x6
            .WithState(new DeviceState(7, AnalogOutputSourceParameter.States.LevelInterfaceRadar))      // = $NP0x7     
            ;

        // The process values keep the -20000 to +20000 limits and the 0.00001 factor, as in the
        // current variant, and are not tied to the voltage range.
        DeviceModel
            .AttachParameter<AnalogOutputMinProcessValueParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Process value 1")
            .WithFactor(0.00001)
            .WithMinLimit(-20000)
            .WithMaxLimit(+20000);

        DeviceModel
            .AttachParameter<AnalogOutputMaxProcessValueParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Process value 2")
            .WithFactor(0.00001)
            .WithMinLimit(-20000)
            .WithMaxLimit(+20000);
    }
}
