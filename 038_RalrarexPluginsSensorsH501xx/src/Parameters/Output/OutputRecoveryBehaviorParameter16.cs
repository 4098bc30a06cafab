/*
 * Wraps sub-index 16 of "V_SCRecoveryBehavior" as its own boolean parameter type. The constructor
 * passes the BooleanParameter to the decorator base, and GetBuilder builds the matching
 * registration.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter16" />
public class OutputRecoveryBehaviorParameter16 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter16
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter16(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The builder is given this class as its type argument, and the sub index selects which entry
    /// of the shared variable it addresses. Reusing another class's sub index would make two types
    /// point at the same entry.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter16>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(16)
        .WithTitle("Pin 2 (CH17)");
}
