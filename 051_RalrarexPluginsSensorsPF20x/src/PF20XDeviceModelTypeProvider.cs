/*
 * Maps an IO-Link sensor to the PF20x device model type that matches its vendor and device IDs. It
 * returns null for non-IO-Link sensors and for any ID pair it does not recognize.
 */
namespace Ralrarex.Plugins.Sensors.PF20x
{
    using System;

    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

    /// <inheritdoc />
    public class PF20XDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        /// <inheritdoc />
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkDevice)
            {
                // The vendor is checked before the device ID, so a matching device ID from another
                // vendor still yields null.
                if (ioLinkDevice.VendorId != 350)
                {
                    return null;
                }

                // For example, vendor 350 with device ID 100002 returns PF20xDeviceModel100002,
                // while device ID 100003 falls to the default case and returns null.
                switch (ioLinkDevice.DeviceId)
                {
                    case 100001:
                        return typeof(PF20xDeviceModel100001);
                    case 100002:
                        return typeof(PF20xDeviceModel100002);
                    default:
                        return null;
                }
            }

            return null;
        }
    }
}
