/*
 * Chooses the device model type for a connected sensor, or returns null when this plugin doesn't
 * handle it. A sensor matches only if it is an SDL sensor with an SdlSensorIdentity, vendor 1 and
 * product 769. The variant id then picks one of two models.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    public class HOGxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is ISdlSensor)
            {
                // The as cast yields null for other identity types, which then fall through to
                // return null.
                var identity = sensor.Identity as SdlSensorIdentity;
                if (identity != null)
                {
                    if (identity.VendorId != 1u) return null;
                    if (identity.ProductId == 769u)
                    {
                        // Variant 1 maps to HOGxxxDeviceModel820, and any other variant maps to
                        // HOGxxxDeviceModel0x9999.
                        if (identity.VariantId != 1u) return typeof(HOGxxxDeviceModel0x9999);
                        return typeof(HOGxxxDeviceModel820);
                    }
                }
            }

            return null;
        }
    }
}
