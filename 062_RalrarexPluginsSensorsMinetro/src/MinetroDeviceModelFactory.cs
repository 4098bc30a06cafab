/*
 * Maps an IO-Link sensor to a concrete Minetro device model type, using first the vendor ID and
 * then the device ID. The constructor passes the builders, notification service, sync manager and
 * command factory straight to DeviceModelFactoryBase. A null result means that no Minetro model
 * matches the sensor.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModels;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public class MinetroDeviceModelFactory : DeviceModelFactoryBase
	{
		public MinetroDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders, IEnumerable<IDeviceCommandBuilder> commandBuilders, IEnumerable<IDeviceSignalBuilder> signalBuilders, INotificationService notificationService, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory)
			: base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
		{
		}

		// ReSharper disable once CyclomaticComplexity
		protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
		{
			// Any sensor from another vendor is rejected before the device ID is read. A device ID
			// that matches one listed below therefore still yields null if it comes from a
			// different vendor.
			if (sensor.VendorId != 350)
				return null;

			// Each listed device ID maps to exactly one model class. For example, vendor 350 with
			// device 363 yields MinetroDeviceModel363. Because the cases are disjoint, their order
			// does not matter.
			switch (sensor.DeviceId)
			{
				case 511:
					return typeof(MinetroDeviceModel511);
				case 519:
					return typeof(MinetroDeviceModel519);
				case 311:
					return typeof(MinetroDeviceModel311);
				case 363:
					return typeof(MinetroDeviceModel363);
				case 501:
					return typeof(MinetroDeviceModel501);
				case 301:
					return typeof(MinetroDeviceModel301);
				case 503:
					return typeof(MinetroDeviceModel503);
				case 303:
					return typeof(MinetroDeviceModel303);
				case 359:
					return typeof(MinetroDeviceModel359);
				case 506:
					return typeof(MinetroDeviceModel506);
				case 504:
					return typeof(MinetroDeviceModel504);
				case 351:
					return typeof(MinetroDeviceModel351);
				case 353:
					return typeof(MinetroDeviceModel353);
				case 361:
					return typeof(MinetroDeviceModel361);
				// Device IDs from this vendor that are not listed above also yield null, the same
				// as a foreign vendor.
				default:
					return null;
			}
		}
	}
}
