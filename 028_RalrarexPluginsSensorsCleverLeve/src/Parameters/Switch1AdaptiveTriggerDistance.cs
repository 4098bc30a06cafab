/*
 * Wraps a long parameter as switch 1's adaptive trigger distance, one entry of the shared
 * V_Adaptive_trigger variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class Switch1AdaptiveTriggerDistance : SwitchPointAdaptiveParameter
    {
        public Switch1AdaptiveTriggerDistance(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 4 selects the distance. Sub-indices 1, 2 and 5 belong to the two set points
        /// and the start level, and no type here reads sub-index 3.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Switch1AdaptiveTriggerDistance>()
                .WithVariableId("V_Adaptive_trigger")
                .WithSubIndex(4);
        }
    }
}
