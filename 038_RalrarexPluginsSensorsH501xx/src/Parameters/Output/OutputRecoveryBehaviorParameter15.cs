/*
 * Boolean parameter type for sub-index 15 of "V_SCRecoveryBehavior". The constructor only forwards
 * its BooleanParameter to the decorator base, and GetBuilder supplies the registration details.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter15" />
public class OutputRecoveryBehaviorParameter15 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter15
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter15(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Here an odd sub index goes with a "Pin 4" title and an even one with "Pin 2", but titles are
    /// plain literals. Changing 15 therefore needs the title "Pin 4 (CH07)" edited to match by
    /// hand.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter15>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(15)
        .WithTitle("Pin 4 (CH07)");
}
