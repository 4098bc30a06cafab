/*
 * Maps a connected sensor to the device model type that should represent it, or to null when
 * nothing matches. Only IO-Link sensors with vendor ID 350 and one of six device IDs match. For
 * example, vendor 350 with device 2013 returns SelrivanDeviceModel2013, while device 2002, another
 * vendor or a non-IO-Link sensor returns null.
 */
using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Selrivan
{
    public class SelrivanDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // A null sensor matches no type pattern, so it falls to the default case and also
            // returns null.
            switch (sensor)
            {
                case IIoLinkSensor ioLinkSensor:
                    if (ioLinkSensor.VendorId != 350)
                    {
                        return null;
                    }

                    switch (ioLinkSensor.DeviceId)
                    {
                        case 2001:
                            return typeof(SelrivanDeviceModel2001);
                        
                        case 2005:
                            return typeof(SelrivanDeviceModel2005);

                        case 2011:
                            return typeof(SelrivanDeviceModel2011);

                        case 2013:
                            return typeof(SelrivanDeviceModel2013);

                        case 2021:
                            return typeof(SelrivanDeviceModel2021);

                        case 2025:
                            return typeof(SelrivanDeviceModel2025);

                        default:
                            return null;
                    }

                default:
                    return null;
            }
        }
    }
}
