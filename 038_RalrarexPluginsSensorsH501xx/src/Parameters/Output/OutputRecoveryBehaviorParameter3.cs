/*
 * Ties sub-index 3 of "V_SCRecoveryBehavior" to a dedicated boolean parameter class. The
 * constructor forwards its argument to the decorator base, and GetBuilder yields the registration
 * builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter3" />
public class OutputRecoveryBehaviorParameter3 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter3
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter3(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// A new builder is created on every call, typed with this class. Sub index 3 is odd, which
    /// matches the "Pin 4" title that all odd indices here carry.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter3>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(3)
        .WithTitle("Pin 4 (CH01)");
}
