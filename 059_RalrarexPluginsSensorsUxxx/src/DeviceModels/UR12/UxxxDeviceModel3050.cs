/*
 * UR12 device model that returns seven additions from CreateModelAdditions, sharing one
 * DistanceAddition between the list and a ReflectorAddition. The constructors only forward to
 * UxxxExceptUF300DeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UR12
{
	public sealed class UxxxDeviceModel3050 : UxxxExceptUF300DeviceModelBase
	{
		internal UxxxDeviceModel3050( //
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		public UxxxDeviceModel3050( //
			ISensor sensor,
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			sensor,
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
		{
			// The second argument is 1500, where the other UR12 models here pass 530. The local
			// lets ReflectorAddition receive the same instance that the list holds.
			var distanceAddition = new DistanceAddition(15, 1500);

			// This list has no RedLedAddition and no AnalogOutputAddition; ReflectorAddition is
			// the only addition that takes the distance addition.
			return new IDeviceModelAddition[]
			{
				new QualityAddition(),
				new SonicConeAddition(),
				new BlueLedAddition(),

				new TeachFlagSp12Addition(),
				new TemperatureSettingsAddition(),

				distanceAddition,

				new ReflectorAddition(distanceAddition),
			};
		}
	}
}
