/*
 * Defines the on/off setting at sub-index 10 of V_SCRecoveryBehavior. It wraps a BooleanParameter
 * and exposes it as IOutputRecoveryBehaviorParameter10.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Interfaces.Output;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputRecoveryBehaviorParameter10(BooleanParameter parameter)
    : BooleanParameterDecoratorBase(parameter), IOutputRecoveryBehaviorParameter10
{
    /// <summary>
    /// The sub-index does not follow the channel number (10 versus CH14), so the title is written
    /// out for this class. It equals GetTitle(2, 14) from the failsafe base.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new BoolParameterBuilder<OutputRecoveryBehaviorParameter10>()
            .WithVariableId("V_SCRecoveryBehavior")
            .WithSubIndex(10)
            .WithTitle(
                "Pin 2 (CH14)");
}
