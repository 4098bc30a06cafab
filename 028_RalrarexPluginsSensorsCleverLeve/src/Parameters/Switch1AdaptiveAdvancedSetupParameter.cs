/*
 * Wraps a boolean parameter as switch 1's adaptive advanced setup flag, with its behaviour
 * inherited from AdaptiveAdvancedSetupParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class Switch1AdaptiveAdvancedSetupParameter : AdaptiveAdvancedSetupParameter, ISwitch1AdaptiveAdvancedSetupParameter
    {
        public Switch1AdaptiveAdvancedSetupParameter(BooleanParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Unlike the long-valued switch 1 adaptive parameters, this one is boolean, reads
        /// sub-index 0 of its own variable id, and has a display title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new BoolParameterBuilder<Switch1AdaptiveAdvancedSetupParameter>()
                .WithTitle("Advanced setup")
                .WithVariableId("Adaptive advanced setup (SW1)")
                .WithSubIndex(0);
    }
}
