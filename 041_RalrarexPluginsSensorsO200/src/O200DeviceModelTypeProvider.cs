/*
 * Picks the device model class for a sensor: only IO-Link sensors with one specific vendor ID are
 * considered, and their device ID selects an O200DeviceModel type, or null when nothing matches.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200;

public class O200DeviceModelTypeProvider : IDeviceModelTypeProvider
{
    public Type GetDeviceModelType(ISensor sensor)
    {
        // Any sensor that is not an IIoLinkSensor gets null here.
        if (sensor is not IIoLinkSensor ioLinkSensor)
            return null;

        if (ioLinkSensor.VendorId != 0x015E)
            return null;

        // Some models answer to two device IDs, e.g. 225 and 8203 both give O200DeviceModel225;
        // unlisted IDs fall through to null.
        return ioLinkSensor.DeviceId switch
        {
            233 or 8205 => typeof(O200DeviceModel233),
            225 or 8203 => typeof(O200DeviceModel225),
            221 or 8201 => typeof(O200DeviceModel221),
            237 => typeof(O200DeviceModel237),
            239 => typeof(O200DeviceModel239),
            213 => typeof(O200DeviceModel213),
            201 => typeof(O200DeviceModel201),
            211 => typeof(O200DeviceModel211),
            231 => typeof(O200DeviceModel231),
            205 => typeof(O200DeviceModel205),
            217 => typeof(O200DeviceModel217),
            209 => typeof(O200DeviceModel209),
            203 => typeof(O200DeviceModel203),
            207 => typeof(O200DeviceModel207),
            227 => typeof(O200DeviceModel227),
            _ => null
        };
    }
}
