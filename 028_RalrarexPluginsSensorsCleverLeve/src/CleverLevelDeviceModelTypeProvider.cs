/*
 * Maps a sensor to the device model type that handles it, or null when none applies. IO-Link
 * sensors are matched on vendor and device ID, Flex sensors on device ID alone.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <inheritdoc />
public class CleverLevelDeviceModelTypeProvider : IDeviceModelTypeProvider
{

    /// <inheritdoc />
    public Type GetDeviceModelType(ISensor sensor)
    {
        if (sensor is IIoLinkSensor ioLinkSensor)
        {
            // Any other vendor returns null at once, so such a sensor never reaches the Flex
            // checks, even if it also implements IFlexSensor.
            if (ioLinkSensor.VendorId != 350)
            {
                return null;
            }

            switch (ioLinkSensor.DeviceId)
            {
                case 1003:
                    return typeof(CleverLevelIolDeviceModel1003);
                case 1011:
                    return typeof(CleverLevelIolDeviceModel1011);
                case 1017:
                    return typeof(CleverLevelIolDeviceModel1017);
            }
        }
        // Also reached by vendor-350 IO-Link sensors whose device ID matched no case above.
        if (sensor is Common.Flex.Devices.IFlexSensor flexSensor)
        {
            switch (flexSensor.DeviceId)
            {
                case 3014:
                    return typeof(CleverLevelFlexDeviceModel3014);
                case 3001:
                    return typeof(CleverLevelFlexDeviceModel3001);
                case 3003:
                    return typeof(CleverLevelFlexDeviceModel3003);
                case 3008:
                    return typeof(CleverLevelFlexDeviceModel0x0BC0);
            }
        }
        return null;
    }
}
