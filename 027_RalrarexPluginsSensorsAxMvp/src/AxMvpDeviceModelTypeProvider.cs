/*
 * Picks the device model type for a sensor. Only IO-Link sensors whose vendor ID and device ID
 * match one of four fixed pairs get a model type. Every other sensor gets null.
 */
namespace Ralrarex.Plugins.Sensors.AxMvp
{
    using System;

    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;

    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

    public class AxMvpDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // IoLink Sensoren bekommen ein IoLink-Device-Model
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // The two vendor checks run one after the other. A matching vendor with an
                // unlisted device ID drops out of the switch and ends at null.
                if (ioLinkSensor.VendorId == 350)
                {
                    switch (ioLinkSensor.DeviceId)
                    {
                        case 101035:
                            return typeof(AxMvpDeviceModel101035);
                        case 101037:
                            return typeof(AxMvpDeviceModel101037);
                    }
                }
                if (ioLinkSensor.VendorId == 303)
                {
                    switch (ioLinkSensor.DeviceId)
                    {
                        case 786453:
                            return typeof(AxMvpDeviceModel786453);
                        case 786454:
                            return typeof(AxMvpDeviceModel786454);
                    }
                }
            }

            // Null covers both non-IO-Link sensors and unmatched ID pairs.
            return null;
        }
    }
}
