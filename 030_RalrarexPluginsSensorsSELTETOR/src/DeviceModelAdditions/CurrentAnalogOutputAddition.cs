/*
 * Configures the current-output variant of an analog output: AttachParameters attaches eight
 * parameter types to the inherited DeviceModel and sets each one's title, limits, unit, variable
 * id, factor or selectable states through chained builder calls. Every signal-level parameter is
 * bounded to 0–22 and given the milliampere unit. The two analog-signal parameters and the two
 * process-value parameters all use the same V_Output_2PointScaler variable id. The source
 * parameter maps numeric device codes to measured quantities.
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

public class CurrentAnalogOutputAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// Lower and upper bound for every current-level parameter below. They are declared as double
    /// but written with float literals, which hold 0 and 22 exactly.
    /// </summary>
    private const double OutputCurrentMinRange = 0f;
    private const double OutputCurrentMaxRange = 22f;

    public override void AttachParameters()
    {
        // Titled as current and given the milliampere unit and the 0 to 22 range, although the
        // parameter type name says voltage.
        DeviceModel
            .AttachParameter<AnalogOutputMinValidVoltageParameter>()
            .WithTitle("Min. current")
            .WithMinLimit(OutputCurrentMinRange)
            .WithMaxLimit(OutputCurrentMaxRange)
            .WithUnit(Unit.Milliampere)
            ;


        DeviceModel
            .AttachParameter<AnalogOutputMaxValidVoltageParameter>()
            .WithTitle("Max. current")
            .WithMinLimit(OutputCurrentMinRange)
            .WithMaxLimit(OutputCurrentMaxRange)
            .WithUnit(Unit.Milliampere)
            ;

        // The alarm level gets no title here and a literal 0 as its lower bound, the same value as
        // OutputCurrentMinRange.
        DeviceModel
            .AttachParameter<AnalogOutputAlarmVoltageParameter>()
            .WithMinLimit(0)
            .WithMaxLimit(OutputCurrentMaxRange)
            .WithUnit(Unit.Milliampere)
            ;

        // Analog signal 1 and 2 share the V_Output_2PointScaler variable id with Process value 1
        // and 2 further down.
        DeviceModel
            .AttachParameter<AnalogOutputMinValueFloatParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Analog signal 1")
            .WithMinLimit(OutputCurrentMinRange)
            .WithMaxLimit(OutputCurrentMaxRange)
            .WithUnit(Unit.Milliampere)
            ;

        DeviceModel
            .AttachParameter<AnalogOutputMaxValueFloatParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithTitle("Analog signal 2")
            .WithMinLimit(OutputCurrentMinRange)
            .WithMaxLimit(OutputCurrentMaxRange)
            .WithUnit(Unit.Milliampere)
            ;


        // Device codes 0, 1 and 3 to 7 each map to one source quantity; code 2 has no state in
        // this list.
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

        // The process values are not bounded by the milliampere range but by -20000 to +20000,
        // together with a factor of 0.00001, and they set no unit.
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
