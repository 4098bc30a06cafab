/*
 * Picks the device model type for a sensor, returning null when no mapping applies. IO-Link
 * sensors are matched by vendor and device id, Flex sensors by device id alone.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public class PTxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        /// <inheritdoc />
        public Type GetDeviceModelType(ISensor sensor)
        {
            
            // Handling of IoLink sensors
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // VendorID=0x015e (350)
                if (ioLinkSensor.VendorId != 350)
                    return null;

                // An IO-Link sensor from this vendor with an unlisted device id does not return
                // here; it falls through to the Flex check.
                switch (ioLinkSensor.DeviceId)
                {
                    case 1019:
                        return typeof(PTxxIolDeviceModel1019);
                }
            }
            
            // Handling of Flex sensors
            if (sensor is IFlexSensor flexSensor)
                switch (flexSensor.DeviceId)
                {
                    // The type names carry these ids in hex, for example 3874 is 0x0F22.
                    case 3874:
                        return typeof(PTxxFlexDeviceModel0x0F22);
                    case 3875:
                        return typeof(PTxxFlexDeviceModel0x0F23);

                }

            // Also reached for a null sensor, since both type patterns fail on null.
            return null;
        }
    }
}
