/*
 * Maps a sensor to its OF10 device model type. Only an IO-Link sensor with vendor ID 350 and
 * device ID 101017 yields OF10DeviceModel101017, and every other sensor gets null.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OF10
{
    using System;

    public class OF10DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is not IIoLinkSensor ioLinkSensor)
                return null;

            if (ioLinkSensor.VendorId != 350)
                return null;

            switch (ioLinkSensor.DeviceId)
            {
                case 101017: return typeof(OF10DeviceModel101017);
            }
            return null;
        }
    }
}
