/*
 * Boolean parameter type for sub-index 2 of "V_SCRecoveryBehavior". Construction just forwards a
 * BooleanParameter to BooleanParameterDecoratorBase, and the static GetBuilder carries the
 * variable id, sub index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter2" />
public class OutputRecoveryBehaviorParameter2 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter2
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter2(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// This is the lowest sub index among the classes here. Its title "Pin 2 (CH10)" is a fixed
    /// string and is not computed from the index.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter2>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(2)
        .WithTitle("Pin 2 (CH10)");
}
