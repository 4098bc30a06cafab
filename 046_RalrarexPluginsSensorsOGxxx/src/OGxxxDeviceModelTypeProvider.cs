/*
 * Selects which concrete device model type to create for a sensor: only IO-Link sensors with
 * vendor ID 0x015E and one of seven listed device IDs get a model type, and everything else yields
 * null.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.OGxxx
{
    public class OGxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        #region Methods

        public Type GetDeviceModelType(ISensor sensor)
        {
            // Non-IO-Link sensors and other vendors fall through to null.
            if (sensor is IIoLinkSensor ioLinkSensor && ioLinkSensor.VendorId == 0x015E)
            {
                // Example: DeviceId 101005 returns OGxxxDeviceModel101005; 101002 hits the default
                // arm and returns null.
                return ioLinkSensor.DeviceId switch
                {
                    101001 => typeof(OGxxxDeviceModel101001),
                    101003 => typeof(OGxxxDeviceModel101003),
                    101005 => typeof(OGxxxDeviceModel101005),
                    101007 => typeof(OGxxxDeviceModel101007),
                    101009 => typeof(OGxxxDeviceModel101009),
                    101011 => typeof(OGxxxDeviceModel101011),
                    101013 => typeof(OGxxxDeviceModel101013),
                    _ => null,
                };
            }

            return null;
        }

        #endregion
    }
}
