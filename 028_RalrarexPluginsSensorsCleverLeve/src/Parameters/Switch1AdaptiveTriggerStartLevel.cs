/*
 * Wraps a long parameter as switch 1's adaptive trigger start level, one entry of the shared
 * V_Adaptive_trigger variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class Switch1AdaptiveTriggerStartLevel : SwitchPointAdaptiveParameter
    {
        public Switch1AdaptiveTriggerStartLevel(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 5 selects the start level, which is the highest sub-index among the switch 1
        /// V_Adaptive_trigger types after 1, 2 and 4.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Switch1AdaptiveTriggerStartLevel>()
                .WithVariableId("V_Adaptive_trigger")
                .WithSubIndex(5);
        }
    }
}
