/*
 * Boolean parameter type bound to sub-index 4 of the shared "V_SCRecoveryBehavior" variable. The
 * BooleanParameter given to the constructor goes straight to the decorator base, and GetBuilder
 * describes the entry.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

/// <inheritdoc cref="Interfaces.Output.IOutputRecoveryBehaviorParameter4" />
public class OutputRecoveryBehaviorParameter4 : BooleanParameterDecoratorBase, Interfaces.Output.IOutputRecoveryBehaviorParameter4
{
    /// <inheritdoc />
    public OutputRecoveryBehaviorParameter4(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sub index 4 and the title "Pin 2 (CH11)" are set independently. Keep them consistent when
    /// editing, because nothing in this chain ties one to the other.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<OutputRecoveryBehaviorParameter4>()
        .WithVariableId("V_SCRecoveryBehavior").WithSubIndex(4)
        .WithTitle("Pin 2 (CH11)");
}
