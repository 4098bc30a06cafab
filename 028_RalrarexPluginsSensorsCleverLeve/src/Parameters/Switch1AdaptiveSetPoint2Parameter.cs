/*
 * Wraps a long parameter as switch 1's second adaptive set point, sharing V_Adaptive_trigger with
 * the other adaptive trigger parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class Switch1AdaptiveSetPoint2Parameter : SwitchPointAdaptiveParameter
    {
        public Switch1AdaptiveSetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 2 separates this value from set point 1 at sub-index 1. Reusing an index would
        /// make both types read the same entry.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Switch1AdaptiveSetPoint2Parameter>()
                .WithVariableId("V_Adaptive_trigger")
                .WithSubIndex(2);
        }
    }
}
