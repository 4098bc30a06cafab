/*
 * Describes a long device parameter that switches the logging of temperature events on or off.
 * GetBuilder names its device variable, its title and its states, and the constructor passes the
 * wrapped LongParameter to the decorator base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    /// <summary>
    /// Whether the temperature event is logged, as the output status event.
    /// </summary>
    public class TemperatureEventParameter : LongParameterDecoratorBase, ITemperatureEventParameter
    {
        public enum States
        {
            [Description("On")]
            On = 1,
            [Description("Off")]
            Off = 0
        }

        public TemperatureEventParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a new builder on each call. Its States enum maps On to device value 1 and Off to
        /// device value 0.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TemperatureEventParameter>()
                .WithVariableId("SDL_DID_TEMPERATURE_EVENT_ENABLED")
                .WithTitle("Temperature")
                .WithStates<States>();
        }
    }
}
