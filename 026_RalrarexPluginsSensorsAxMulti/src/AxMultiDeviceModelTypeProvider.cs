/*
 * Maps an IO-Link sensor to the device model type that serves it, chosen by the pair of vendor ID
 * and device ID. Non-IO-Link sensors and unknown pairs get null.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.AxMulti;

public class AxMultiDeviceModelTypeProvider : IDeviceModelTypeProvider
{
    public Type? GetDeviceModelType(ISensor sensor)
    {
        // Sensors without IO-Link identity are rejected before any ID is read.
        if (sensor is not IIoLinkSensor ioLinkSensor)
            return null;

        if (ioLinkSensor.VendorId == 350)
        {
            // An unlisted device ID falls through to the next vendor check and then to null. For
            // example, vendor 350 with device 262145 returns null, because each device ID only
            // matches under its own vendor.
            switch (ioLinkSensor.DeviceId)
            {
                case 101029:
                    return typeof(AxMultiDeviceModel101029);
                case 101031:
                    return typeof(AxMultiDeviceModel101031);
                case 101033:
                    return typeof(AxMultiDeviceModel101033);
            }
        }

        if (ioLinkSensor.VendorId == 303)
        {
            switch (ioLinkSensor.DeviceId)
            {
                case 262145:
                    return typeof(AxMultiDeviceModel262145);
                case 263104:
                    return typeof(AxMultiDeviceModel263104);
                case 264128:
                    return typeof(AxMultiDeviceModel264128);
            }
        }

        return null;
    }
}
