/*
 * Maps a connected sensor to its concrete device model type: only IO-Link sensors with vendor id
 * 350 and one of six device ids match, and null is returned in every other case.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public class SELTETORDeviceModelTypeProvider : IDeviceModelTypeProvider
{
    public Type GetDeviceModelType(ISensor sensor)
    {
        if (sensor is IIoLinkSensor ioLinkSensor)
        {
            if (ioLinkSensor.VendorId != 350)
                return null;

            // For example, vendor 350 with device id 60005 yields SELTETORDeviceModel60005, while
            // device id 60002 falls through the switch to null.
            switch (ioLinkSensor.DeviceId)
            {
                case 60001:
                    return typeof(SELTETORDeviceModel60001);

                case 60003:
                    return typeof(SELTETORDeviceModel60003);

                case 60005:
                    return typeof(SELTETORDeviceModel60005);

                case 60007:
                    return typeof(SELTETORDeviceModel60007);

                case 60009:
                    return typeof(SELTETORDeviceModel60009);
                    
                case 60011:
                    return typeof(SELTETORDeviceModel60011);
            }
        }

        return null;
    }
}
