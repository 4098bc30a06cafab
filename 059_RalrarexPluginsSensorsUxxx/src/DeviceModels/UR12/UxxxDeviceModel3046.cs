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
	public sealed class UxxxDeviceModel3046 : UxxxExceptUF300DeviceModelBase
	{
		internal UxxxDeviceModel3046( //
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		public UxxxDeviceModel3046( //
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
			// These bounds of 15 and 530 are the same as in 3040 and 3042.
			var distanceAddition = new DistanceAddition(15, 530);

			// This list matches 3040 but has no analog output, so the distance addition is used
			// only here.
			return new IDeviceModelAddition[]
			{
				new QualityAddition(),
				new SonicConeAddition(),
				new BlueLedAddition(),
				new RedLedAddition(),

				new TeachFlagSp12Addition(),
				new TemperatureSettingsAddition(),

				distanceAddition,
			};
		}
	}
}
