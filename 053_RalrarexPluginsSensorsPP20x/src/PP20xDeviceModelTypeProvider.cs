/*
 * Maps a sensor to the device model type for it, or returns null when the sensor is not a
 * recognised PP20x.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public class PP20xDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            /*
            PP20x,
            IE0005_PP20x_IODD1.1.xml (VendorId=350) */
            if (sensor is IIoLinkSensor ioLinkSensor)
            {
                // Any IO-Link vendor other than 350 returns null at once, so the Flex check below
                // is skipped.
                if (ioLinkSensor.VendorId != 350)
                {
                    return null;
                }

                // Device IDs not listed here fall out of the switch to the Flex check, which
                // passes only if the sensor also implements IFlexSensor.
                switch (ioLinkSensor.DeviceId)
                {
                    /* Device ID, property deviceID is 50011, (0xC35B) */
                    case 50011: return typeof(PP20xIolDeviceModel50011);
                    /* Device ID, property deviceID is 50013, (0xC35D) */
                    case 50013: return typeof(PP20xIolDeviceModel50013);
                }
            }

            /* PP20x, No IOL, */
            if (sensor is IFlexSensor flexSensor && flexSensor.DeviceId == 7969)
            {
                return typeof(PP20xFlexDeviceModel0x1F21);
            }

            return null;
        }
    }
}
