/*
 * Maps a connected sensor to an O40 device model type. Only an IO-Link sensor with vendor id 350
 * and device id 41 gets O40DeviceModel41; every other sensor yields null.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.O40
{
    /// <summary>
    /// Retrieves device models based on sensor IODD parameters.
    /// </summary>
    public class O40DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        /// <inheritdoc />
        public Type GetDeviceModelType(ISensor sensor)
        {
            // Sensors that are not IO-Link skip the checks and reach the final null.
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }
                else if (ioLinkSensor.DeviceId == 41)
                {
                    // A vendor-350 sensor with any other device id falls through to null.
                    return typeof(O40DeviceModel41);
                }
            }

            return null;
        }
    }
}
