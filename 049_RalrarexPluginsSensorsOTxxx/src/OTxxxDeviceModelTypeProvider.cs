/*
 * Maps a sensor to the device model type that should represent it. Only IO-Link sensors whose
 * VendorId is 350 are considered, and their DeviceId selects one of twelve OTxxx device model
 * types. Every other sensor gets null, so callers need to handle a missing match.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    public class OTxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // The as cast yields null both for a null sensor and for one that is not an
            // IIoLinkSensor, so both cases fall through to the null return.
            var ioLinkSensor = sensor as IIoLinkSensor;
            if (ioLinkSensor != null && ioLinkSensor.VendorId == 350)
            {
                switch (ioLinkSensor.DeviceId)
                {
                    case 251:
                        return typeof(OTxxxId251DeviceModel);
                    case 253:
                        return typeof(OTxxxId253DeviceModel);
                    case 255:
                        return typeof(OTxxxId255DeviceModel);
                    case 321:
                        return typeof(OTxxxId321DeviceModel);
                    case 323:
                        return typeof(OTxxxId323DeviceModel);
                    case 325:
                        return typeof(OTxxxId325DeviceModel);
                    case 701:
                        return typeof(OTxxxId701DeviceModel);
                    case 703:
                        return typeof(OTxxxId703DeviceModel);
                    case 751:
                        return typeof(OTxxxId751DeviceModel);
                    case 753:
                        return typeof(OTxxxId753DeviceModel);
                    case 755:
                        return typeof(OTxxxId755DeviceModel);
                    case 757:
                        return typeof(OTxxxId757DeviceModel);
                }
            }

            // Null covers other vendors, unlisted device IDs such as 252, and sensors that are not
            // IO-Link.
            return null;
        }
    }
}
