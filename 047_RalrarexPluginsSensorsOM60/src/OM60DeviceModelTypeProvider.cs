/*
 * Picks the OM60 device-model type for a detected sensor. Only IO-Link sensors with the matching
 * vendor ID are checked. The first block of device IDs maps to the voltage model and the second to
 * the current model.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.OM60
{
    public class OM60DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        /// <inheritdoc cref="IDeviceModelTypeProvider.GetDeviceModelType" />
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor && ioLinkSensor.VendorId == 0x015E)
            {
                switch (ioLinkSensor.DeviceId)
                {
                    case 0x0321:
                    case 0x0325:
                    case 0x0329:
                    case 0x032D:
                    case 0x0331:
                        return typeof(OM60VoltageDeviceModel);
                    case 0x0323:
                    case 0x0327:
                    case 0x032B:
                    case 0x032F:
                    case 0x0333:
                        return typeof(OM60CurrentDeviceModel);
                }
            }
            // A null result covers non-IO-Link sensors, other vendor IDs and unlisted device IDs,
            // meaning no OM60 model applies.
            return null;
        }
    }
}
