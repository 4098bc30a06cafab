/*
 * Exposes sub-index 14 of the "V_SCRecoveryBehavior" variable as a boolean parameter type: the
 * constructor hands the given BooleanParameter to BooleanParameterDecoratorBase, and the static
 * GetBuilder describes how this type is registered.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter14" />
public class OutputRecoveryBehaviorParameter14 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter14
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter14(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each call returns a new builder typed with this class, so none is shared. Nine other classes
    /// here use the same variable id with different sub indices, so sub index 14 is what tells this
    /// entry apart from them.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter14>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(14)
        .WithTitle("Pin 2 (CH16)");
}
