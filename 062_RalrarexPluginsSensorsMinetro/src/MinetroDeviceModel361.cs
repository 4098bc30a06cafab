/*
 * Defines a Minetro variant with two-point static set point 1 teaching. Each teach command depends
 * on the set point and teach status parameters. Set point 1 is given millimetre units. A relative
 * signal strength parameter is refreshed on a one-second interval, and this class overrides the
 * relative signal strength maximum with 30000. Teach status is bound to sub-index 2 of
 * V_Teach-InStatus.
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
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel361 : MinetroDeviceModelBase
	{
		public MinetroDeviceModel361(
			ISensor sensor,
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <summary>
		/// This variant reports 30000 as its relative signal strength maximum instead of the base
		/// class value.
		/// </summary>
		public override ushort RelativeSignalStrengthMaxValue => 30000;

		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
		{
			return new[]
			{
				new StaticTeachSetPoint1Addition(commandTitle: "Teach SP1")
			};
		}

		protected override void AttachCommands()
		{
			base.AttachCommands();

			// The two teach point commands share their dependencies: the set point they change and
			// the teach status they report through.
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

			AttachParameter<Bdc1SetPoint1Parameter>()
				.WithUnit(Unit.Millimeter);

			// The parameter's limits cover the whole ushort range, 0 to 65535, and do not use
			// RelativeSignalStrengthMaxValue. Its refresh interval comes from the base constant
			// OneSecondUpdateIntervalInMs.
			AttachParameter<RelativeSignalStrengthParameter>()
				.WithMaxLimit(ushort.MaxValue)
				.WithMinLimit(0)
				.WithUpdateIntervalMs(OneSecondUpdateIntervalInMs);

			// The teach status binding matches MinetroDeviceModel351, sub-index 2 of
			// V_Teach-InStatus.
			AttachParameter<TeachStateParameter>()
				.WithVariableId("V_Teach-InStatus")
				.WithSubIndex(2);
		}
	}
}
