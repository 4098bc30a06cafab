/*
 * Gives sub-index 5 of "V_SCRecoveryBehavior" its own boolean parameter class. The constructor
 * defers to BooleanParameterDecoratorBase, and GetBuilder supplies the id, index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter5" />
public class OutputRecoveryBehaviorParameter5 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter5
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter5(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The builder is typed with this class and addresses sub index 5. Its odd index goes with the
    /// "Pin 4" title "Pin 4 (CH02)".
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter5>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(5)
        .WithTitle("Pin 4 (CH02)");
}
