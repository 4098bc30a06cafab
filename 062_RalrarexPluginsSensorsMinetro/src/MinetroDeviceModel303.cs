/*
 * Defines a Minetro variant whose set point 1 is presented as a background position. Its teach
 * addition is titled "Teach background", and AttachParameters retitles Bdc1SetPoint1Parameter to
 * "Background position" after the base parameters are attached. AttachValidators adds an IODD
 * validator for version 1.1.0. Two constructors exist, and the internal one builds the model
 * without an ISensor.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel303 : MinetroDeviceModelBase
	{
		/// <summary>
		/// Internal overload that takes no sensor, so only code in the same assembly can build this
		/// model without an ISensor; it chains to the matching sensorless base constructor.
		/// </summary>
		internal MinetroDeviceModel303(
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		public MinetroDeviceModel303(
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
				new StaticTeachSetPoint1Addition(commandTitle: "Teach background")
			};
		}

		protected override void AttachParameters()
		{
			// The base override runs first, so its parameters are attached before
			// Bdc1SetPoint1Parameter is configured here; leaving out this call would drop whatever
			// the base attaches.
			base.AttachParameters();

			AttachParameter<Bdc1SetPoint1Parameter>()
				.WithTitle("Background position");
		}

		protected override void AttachValidators()
		{
			base.AttachValidator(new IoddValidator(
				major: 1,
				minor: 1,
				patch: 0));
		}
	}
}
