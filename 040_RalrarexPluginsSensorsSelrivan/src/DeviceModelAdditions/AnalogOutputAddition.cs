/*
 * Registers the analog output settings and the two teach commands on the device model of the
 * derived addition base. AttachParameters adds the min/max distance parameters, the teach mode and
 * teach status parameters, and the min and max voltage parameters. The voltage parameters both use
 * AnalogOutputScaleFactor and the same device variable id. AttachCommands adds min and max
 * distance teach commands that write to one command variable and differ only in the value written.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

namespace Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;

public class AnalogOutputAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// Shared by the min and max voltage parameters so both go through the same 0.1 factor;
    /// changing it changes both.
    /// </summary>
    private const double AnalogOutputScaleFactor = 0.1;

    public override void AttachParameters()
    {
        DeviceModel.AttachParameter<AnalogOutputMinDistanceValueParameter>();
        DeviceModel.AttachParameter<AnalogOutputMaxDistanceValueParameter>();
        // Min voltage is limited below at 0 and bound to the same variable id as max voltage, so
        // the two are configured against one device variable.
        DeviceModel.AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum.AnalogOutputMinValueLongParameter>()
            .WithMinLimit(0)
            .WithVariableId("V_PV_AnalogOutputScaler")
            .WithFactor(AnalogOutputScaleFactor)
            .WithTitle("Min. voltage");
        // Max voltage is limited above at 10, with the same factor and variable id as min voltage.
        DeviceModel.AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum.AnalogOutputMaxValueLongParameter>()
            .WithMaxLimit(10)
            .WithFactor(AnalogOutputScaleFactor)
            .WithTitle("Max. voltage")
            .WithVariableId("V_PV_AnalogOutputScaler");
        DeviceModel.AttachParameter<AnalogOutputTeachModeParameter>();
        DeviceModel.AttachParameter<AnalogOutputTeachStatusParameter>();
    }

    public override void AttachCommands()
    {
        // Both teach commands write to V_LorsavoCommand and are told apart only by the value, 82
        // here and 83 below; each lists the teach status parameter as dependent.
        DeviceModel.AttachCommand<TeachAnalogOutputMinDistanceCommand>()
            .WithVariableId("V_LorsavoCommand")
            .WithDependentParameter<AnalogOutputTeachStatusParameter>()
            .WithValue(82);
        DeviceModel.AttachCommand<TeachAnalogOutputMaxDistanceCommand>()
            .WithVariableId("V_LorsavoCommand")
            .WithDependentParameter<AnalogOutputTeachStatusParameter>()
            .WithValue(83);
    }
}
