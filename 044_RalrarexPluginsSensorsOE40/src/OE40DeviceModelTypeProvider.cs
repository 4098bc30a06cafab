/*
 * Maps a connected sensor to an OE40 device model type using its IO-Link vendor and device
 * identifiers, and returns null when there is no match.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public class OE40DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        #region Public methods

        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // Sensors that are not IO-Link, vendor IDs other than 350, and device IDs other
                // than 651 or 653 all return null. For example, vendor 350 with device 653 yields
                // OE40DeviceModel653.
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                switch (ioLinkSensor.DeviceId)
                {
                    case 651:
                        return typeof(OE40DeviceModel651);
                    case 653:
                        return typeof(OE40DeviceModel653);
                }
            }

            return null;
        }

        #endregion
    }
}
