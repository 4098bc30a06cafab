/*
 * Boolean parameter type for sub-index 6 of "V_SCRecoveryBehavior". Construction forwards the
 * BooleanParameter to the decorator base, and the static GetBuilder holds the registration data.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter6" />
public class OutputRecoveryBehaviorParameter6 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter6
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter6(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Returns a fresh builder typed with this class on each call. Sub index 6 picks the entry, and
    /// the title "Pin 2 (CH12)" is a literal label.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter6>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(6)
        .WithTitle("Pin 2 (CH12)");
}
