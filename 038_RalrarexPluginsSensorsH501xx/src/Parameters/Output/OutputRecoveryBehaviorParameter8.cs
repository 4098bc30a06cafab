/*
 * Boolean parameter type for sub-index 8 of "V_SCRecoveryBehavior". The constructor forwards to
 * the decorator base, and GetBuilder yields the builder for this entry.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter8" />
public class OutputRecoveryBehaviorParameter8 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter8
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter8(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The builder is typed with this class and targets sub index 8 under the title "Pin 2 (CH13)".
    /// Duplicating this index in another class would map two types onto one entry.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter8>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(8)
        .WithTitle("Pin 2 (CH13)");
}
