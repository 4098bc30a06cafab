/*
 * Maps a sensor to the device model type this plugin handles. Only an IO-Link sensor with vendor
 * id 350 and device id 1005 gets PLPxxDeviceModel1005, and every other sensor yields null.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.PLPxx
{
    public class PlPxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type? GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                if (ioLinkSensor.DeviceId == 1005)
                {
                    return typeof(PLPxxDeviceModel1005);
                }
            }

            return null;
        }
    }
}
