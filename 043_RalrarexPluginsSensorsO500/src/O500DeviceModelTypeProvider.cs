/*
 * Maps a connected sensor to the O500 device model type that should represent it. Only IO-Link
 * sensors with vendor ID 350 qualify, and device IDs 315, 365, 515 and 517 each select their own
 * model class.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500
{
    public class O500DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                switch (ioLinkSensor.DeviceId)
                {
                    case 315:
                        return typeof(O500DeviceModel315);

                    case 365:
                        return typeof(O500DeviceModel365);

                    case 515:
                        return typeof(O500DeviceModel515);

                    case 517:
                        return typeof(O500DeviceModel517);
                }
            }

            // Reached for a non-IO-Link sensor or for a vendor-350 sensor with an unlisted device
            // ID, for example 316; null means no O500 model applies.
            return null;
        }
    }
}
