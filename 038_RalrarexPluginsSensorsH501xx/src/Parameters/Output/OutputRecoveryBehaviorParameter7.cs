/*
 * Binds sub-index 7 of "V_SCRecoveryBehavior" to a boolean parameter class. The constructor passes
 * its parameter to BooleanParameterDecoratorBase, and GetBuilder describes the registration.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter7" />
public class OutputRecoveryBehaviorParameter7 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter7
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter7(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sub index 7 is odd and carries a "Pin 4" title, as the other odd indices here do. The
    /// channel part "CH03" is written out rather than derived.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter7>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(7)
        .WithTitle("Pin 4 (CH03)");
}
