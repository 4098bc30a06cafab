using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    /// <summary>
    /// The sensor's status: 0 is OK, any other value an error code; read every second, as the
    /// output status.
    /// </summary>
    public class SensorStatusParameter : LongParameterDecoratorBase, IStatusParameter
    {
        public SensorStatusParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorStatusParameter>()
                .WithVariableId("SDL_DID_SENSOR_STATUS")
                .WithTitle("Sensor status")
                .WithUpdateIntervalMs(1000);
        }
    }
}
