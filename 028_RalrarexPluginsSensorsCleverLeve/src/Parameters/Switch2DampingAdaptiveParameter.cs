/*
 * Describes switch 2's adaptive damping as a long parameter built on SwitchPointAdaptiveParameter,
 * with its own builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2DampingAdaptiveParameter(LongParameter parameter) : SwitchPointAdaptiveParameter(parameter)
{

    /// <summary>
    /// Uses sub-index 32 of V_Switch_Respone_Delay. The damping-time parameter uses sub-index 12 of
    /// the same variable, so changing either index can make the two collide.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2DampingAdaptiveParameter>()
            .WithVariableId("V_Switch_Respone_Delay")
            .WithSubIndex(32);
}
