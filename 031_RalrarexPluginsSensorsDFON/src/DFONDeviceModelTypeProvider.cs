/*
 * Maps a flex sensor whose DeviceId is 3853 to DfonFlexDeviceModel; every other sensor, and null,
 * yields null.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.DFON;

public class DFONDeviceModelTypeProvider : IDeviceModelTypeProvider
{
	public Type GetDeviceModelType(ISensor sensor)
	{
		if (sensor is IFlexSensor { DeviceId: 3853 })
		{
			return typeof(DfonFlexDeviceModel);
		}

		return null;
	}
}
