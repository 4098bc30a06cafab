/*
 * Maps a sensor to its device model class. Only IO-Link sensors with vendor ID 350 and one of
 * eight listed device IDs get a type; other device IDs return null.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
	public class EBxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
	{
		public Type GetDeviceModelType(ISensor sensor)
		{
			if (sensor is IIoLinkSensor { VendorId: 350 } ioLinkSensor)
			{
				return ioLinkSensor.DeviceId switch
				{
					40001 => typeof(EBxxxDeviceModel40001),
					40003 => typeof(EBxxxDeviceModel40003),
					40005 => typeof(EBxxxDeviceModel40005),
					40007 => typeof(EBxxxDeviceModel40007),
					40009 => typeof(EBxxxDeviceModel40009),
					40010 => typeof(EBxxxDeviceModel40010),
					40011 => typeof(EBxxxDeviceModel40011),
					40013 => typeof(EBxxxDeviceModel40013),
					_ => null,
				};
			}
			// Sensors that are not IO-Link, or have another vendor ID, also get null.
			return null;
		}
	}
}
