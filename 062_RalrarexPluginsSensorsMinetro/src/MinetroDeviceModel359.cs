/*
 * Defines a Minetro background-teach variant: its addition is titled "Teach background", and set
 * point 1 is retitled "Background position". AttachParameters also adds a local teach mode
 * parameter bound to sub-index 0 of V_LocalTeachMode, with its own title and a two-entry state
 * list. This class overrides no AttachValidators, so validator setup is whatever the base class
 * does.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel359 : MinetroDeviceModelBase
	{
		public MinetroDeviceModel359(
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
			// The base parameters are attached first, so the two parameter configurations below
			// are added after them.
			base.AttachParameters();

			AttachParameter<Bdc1SetPoint1Parameter>()
				.WithTitle("Background position");

			// This uses the same variable, sub-index and 0 to XPert, 1 to XPress mapping as
			// MinetroDeviceModel351, and also sets a display title.
			AttachParameter<LocalTeachModeParameter>()
				.WithVariableId("V_LocalTeachMode")
				.WithTitle("Local teach mode")
				.WithSubIndex(0)
				.WithOverwritingStates(
					new List<DeviceState>
					{
						new(0, LocalTeachModeParameter.States.XPert, "XPert"),
						new(1, LocalTeachModeParameter.States.XPress, "XPress")
					});
		}
	}
}
