/*
 * Maps an IO-Link sensor's vendor and device IDs to one of four concrete H501xx device model
 * types. It returns null for any other sensor or unlisted ID pair.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.H501xx
{
    public class H501XxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // A sensor that does not implement IIoLinkSensor has no vendor or device ID here, so
            // it falls straight through to the null result.
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                var vendorId = ioLinkSensor.VendorId;
                var deviceId = ioLinkSensor.DeviceId;
                if (vendorId == 350)
                {
                    switch (deviceId)
                    {
                        case 101021:
                            return typeof(H501xxDeviceModel101021);
                        case 101023:
                            return typeof(H501xxDeviceModel101023);
                    }
                }
                if (vendorId == 303)
                {
                    switch (deviceId)
                    {
                        case 786438:
                            return typeof(H501xxDeviceModel786438);
                        case 786442:
                            return typeof(H501xxDeviceModel786442);
                    }
                }
            }
            // Null means no match. For example, vendor 350 with device 786438 passes the first
            // vendor check but matches no case there, and fails the second vendor check.
            return null;
        }
    }
}
