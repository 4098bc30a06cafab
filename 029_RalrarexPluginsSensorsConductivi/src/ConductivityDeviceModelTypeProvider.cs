/*
 * Picks the device model class for a sensor. Only IO-Link sensors with a matching vendor ID and a
 * listed device ID get a model type; every other sensor gets null.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    public class ConductivityDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType([NotNull] ISensor sensor)
        {
            var ioLinkSensor = sensor as IIoLinkSensor;
            if (ioLinkSensor != null)
            {
                // A vendor mismatch ends the lookup before the device ID is checked. For example,
                // vendor 350 with device 1009 returns ConductivityDeviceModel1009, while an
                // unlisted device ID falls through to null.
                if (ioLinkSensor.VendorId != 350) return null;

                switch (ioLinkSensor.DeviceId)
                {
                    case 1007:
                        return typeof(ConductivityDeviceModel1007);
                    case 1009:
                        return typeof(ConductivityDeviceModel1009);
                    case 1021:
                        return typeof(ConductivityDeviceModel1021);
                }
            }

            return null;
        }
    }
}
