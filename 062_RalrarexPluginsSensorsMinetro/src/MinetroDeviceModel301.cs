/*
 * Defines one Minetro device variant by overriding hooks of MinetroDeviceModelBase. The
 * constructor passes its four dependencies straight to the base class. CreateModelAdditions
 * returns a single static set point 1 teach addition titled "Teach SP1". AttachValidators
 * registers an IODD validator for version 1.1.0.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel301 : MinetroDeviceModelBase
	{
		public MinetroDeviceModel301(
			ISensor sensor,
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
		{
			return new[]
			{
				new StaticTeachSetPoint1Addition(commandTitle: "Teach SP1")
			};
		}

		protected override void AttachValidators()
		{
			// This calls base.AttachValidator to add one validator and never runs the base
			// AttachValidators override, so the 1.1.0 IODD validator is the only one this method
			// adds.
			base.AttachValidator(new IoddValidator(
				major: 1,
				minor: 1,
				patch: 0));
		}
	}
}
