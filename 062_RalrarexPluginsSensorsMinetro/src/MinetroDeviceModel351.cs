/*
 * Defines a Minetro variant with two-point static teach commands for set point 1. Each of the two
 * commands lists Bdc1SetPoint1Parameter and TeachStateParameter as dependent parameters.
 * AttachParameters binds the polarity, teach channel, teach state and local teach mode parameters
 * to device variables, using sub-indices where the variable is structured. The local teach mode
 * gets its own state list, and an IODD 1.1.0 validator is attached.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel351 : MinetroDeviceModelBase
	{
		public MinetroDeviceModel351(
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

		protected override void AttachCommands()
		{
			// Base commands are attached before the two teach commands, so both sets are present.
			base.AttachCommands();

			// Both teach points declare the same two dependent parameters: the set point that
			// teaching changes and the teach status that reports the outcome.
			AttachCommand<TeachSp1Tp1Command>()
				.WithDependentParameter<Bdc1SetPoint1Parameter>()
				.WithDependentParameter<TeachStateParameter>();

			AttachCommand<TeachSp1Tp2Command>()
				.WithDependentParameter<Bdc1SetPoint1Parameter>()
				.WithDependentParameter<TeachStateParameter>();
		}

		protected override void AttachParameters()
		{
			base.AttachParameters();

			// Polarity is read from sub-index 1 of the switch point variable rather than from a
			// whole variable of its own.
			AttachParameter<BdcPolarityParameter>()
				.WithVariableId("V_BDC1_Switchpoint")
				.WithSubIndex(1);

			AttachParameter<TeachChannelSelectionParameter>()
				.WithVariableId("V_Teach-InChannel");

			// Teach status comes from sub-index 2 of its variable, matching the sub-index used by
			// MinetroDeviceModel361.
			AttachParameter<TeachStateParameter>()
				.WithVariableId("V_Teach-InStatus")
				.WithSubIndex(2);

			// The overwriting states map raw value 0 to XPert and 1 to XPress. The mapping defines
			// only these two values.
			AttachParameter<LocalTeachModeParameter>()
				.WithVariableId("V_LocalTeachMode")
				.WithSubIndex(0)
				.WithOverwritingStates(new List<DeviceState>
				{
					new(0, LocalTeachModeParameter.States.XPert, "XPert"),
					new(1, LocalTeachModeParameter.States.XPress, "XPress")
				});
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
