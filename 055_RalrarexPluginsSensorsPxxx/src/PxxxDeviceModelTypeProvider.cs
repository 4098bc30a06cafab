using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.Pxxx
{
    /// <summary>
    /// Provides the device model type for Pxxx sensors
    /// Add your devices model type here when adding models
    /// </summary>
    public class PxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // Both the vendor ID and the device ID must match. A known device ID under any
                // other vendor still returns null, so another plugin can claim that device.
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                switch (ioLinkSensor.DeviceId)
                {
                    // Each new model needs its own case here. An unmatched ID or a non-IO-Link
                    // sensor returns null.
                    case 1025:
                        return typeof(PT55xDeviceModel1025);
                    case 1027:
                        return typeof(PP56xDeviceModel1027);
                    default:
                        break;
                }
            }

            return null;
        }
    }
}
