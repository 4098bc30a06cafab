/*
 * Maps a connected sensor to its PADxx device model type. A match requires an IO-Link sensor with
 * vendor ID 350. Device ID 1013 resolves to PADxxDeviceModel1013.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.PADxx
{
    public class PADxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type? GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                if (ioLinkSensor.VendorId != 350) return null;

                switch (ioLinkSensor.DeviceId)
                {
                    case 1013:
                        return typeof(PADxxDeviceModel1013);                  
                }
            }

            // Any non-IO-Link sensor, and any IO-Link sensor with an unmatched device ID, ends
            // here with null.
            return null;
        }
    }
}
