/*
 * Maps a sensor to a device model type: an IO-Link sensor with vendor id 350 and device id 101015
 * yields ULxxDeviceModel101015, and every other sensor yields null.
 */
namespace Ralrarex.Plugins.Sensors.ULxx;

using System;
using Common.Devices;
using Common.Devices.IoLink;
using Common.SensorPlugin.DeviceLayer.DeviceModel;

public class ULxxDeviceModelTypeProvider : IDeviceModelTypeProvider
{
    public Type? GetDeviceModelType(ISensor sensor)
    {
        if (sensor is IIoLinkSensor { VendorId: 350 } ioLinkSensor)
        {
            return ioLinkSensor.DeviceId switch
            {
                101015 => typeof(ULxxDeviceModel101015),
                _ => null
            };
        }
        return null;
    }
}
