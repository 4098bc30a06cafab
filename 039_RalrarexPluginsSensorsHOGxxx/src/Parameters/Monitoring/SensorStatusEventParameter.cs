/*
 * Describes a long device parameter that switches the logging of sensor status events on or off.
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
    /// Whether the sensor status event is logged, as the output status event.
    /// </summary>
    public class SensorStatusEventParameter : LongParameterDecoratorBase, ISensorStatusEventParameter
    {
        /// <summary>
        /// Device values are 1 for On and 0 for Off. WithStates&lt;States&gt;() below turns these
        /// into the parameter's states, with the Description texts as their labels.
        /// </summary>
        public enum States
        {
            [Description("On")]
            On = 1,
            [Description("Off")]
            Off = 0
        }

        public SensorStatusEventParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorStatusEventParameter>()
                .WithVariableId("SDL_DID_SENSOR_STATUS_EVENT_ENABLED")
                .WithTitle("Sensor status")
                .WithStates<States>();
        }
    }
}
