/*
 * Wraps a BooleanParameter as sub-index 9 of V_SCRecoveryBehavior, passing it to
 * BooleanParameterDecoratorBase and exposing it through IOutputRecoveryBehaviorParameter9.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Interfaces.Output;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputRecoveryBehaviorParameter9(BooleanParameter parameter)
    : BooleanParameterDecoratorBase(parameter), IOutputRecoveryBehaviorParameter9
{
    /// <summary>
    /// Unlike the input filter builders, this boolean builder sets no States list. It only sets the
    /// variable id, sub-index 9 and the title "Pin 4 (CH04)".
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new BoolParameterBuilder<OutputRecoveryBehaviorParameter9>()
            .WithVariableId("V_SCRecoveryBehavior")
            .WithSubIndex(9)
            .WithTitle("Pin 4 (CH04)");
}
