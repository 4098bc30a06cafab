/*
 * Describes a long-valued parameter for switch 2. It passes the wrapped LongParameter to
 * SwitchPointAdaptiveParameter and supplies its own builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdaptiveTriggerStartLevel(LongParameter parameter) : SwitchPointAdaptiveParameter(parameter)
{

    /// <summary>
    /// Hides the base builder. Sub-index 15 selects this entry within V_Adaptive_trigger, and the
    /// advanced-mode parameter uses sub-index 13 of that same variable.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2AdaptiveTriggerStartLevel>()
            .WithVariableId("V_Adaptive_trigger")
            .WithSubIndex(15);
}
