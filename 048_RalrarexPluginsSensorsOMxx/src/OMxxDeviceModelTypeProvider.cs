/*
 * Picks the device model type for an IO-Link sensor from its vendor and device IDs, and returns
 * null for any other sensor, vendor or device ID.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    public class OMxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // The vendor is checked first, so a listed device ID from another vendor still
                // yields null.
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                // Example: device ID 605 gives the ampere output model, 607 the voltage output
                // model, and 602 gives null.
                switch (ioLinkSensor.DeviceId)
                {
                    case 601:
                    case 605:
                    case 609:
                    case 613:
                    case 617:
                    case 621:
                        return typeof(OMxxAmpereOutputDeviceModel);
                    case 603:
                    case 607:
                    case 611:
                    case 615:
                    case 619:
                        return typeof(OMxxVoltageOutputDeviceModel);
                    default:
                        return null;
                }
            }
            return null;
        }
    }
}
