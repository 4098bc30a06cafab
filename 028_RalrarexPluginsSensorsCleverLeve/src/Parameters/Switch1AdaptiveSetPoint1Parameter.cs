/*
 * Wraps a long parameter as switch 1's first adaptive set point, one of several
 * SwitchPointAdaptiveParameter types that read V_Adaptive_trigger.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class Switch1AdaptiveSetPoint1Parameter : SwitchPointAdaptiveParameter
    {
        public Switch1AdaptiveSetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 1 picks this set point within V_Adaptive_trigger. Set point 2, trigger
        /// distance and start level use 2, 4 and 5.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Switch1AdaptiveSetPoint1Parameter>()
                .WithVariableId("V_Adaptive_trigger")
                .WithSubIndex(1);
        }
    }
}
