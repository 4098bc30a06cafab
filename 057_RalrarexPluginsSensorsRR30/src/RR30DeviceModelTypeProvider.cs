using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30
{
    /// <summary>
    /// Maps an IO-Link sensor to the device model type for this plugin. Only vendor 350 with device
    /// id 5003, 5001, 5007 or 5009 is recognised.
    /// </summary>
    public class RR30DeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // Another vendor's device ids could collide with ours, so the vendor is checked
                // before the device id.
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                switch (ioLinkSensor.DeviceId)
                {
                    case 5003:
                        return typeof(RR30DeviceModel5003);
                    case 5001:
                        return typeof(RR30DeviceModel5001);
                    case 5007:
                        return typeof(RR30DeviceModel5007);
                    case 5009:
                        return typeof(RR30DeviceModel5009);
                }
            }

            // Null means this provider does not handle the sensor, including non-IO-Link sensors.
            return null;
        }
    }
}
