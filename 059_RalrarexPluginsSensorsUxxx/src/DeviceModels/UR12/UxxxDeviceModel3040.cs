/*
 * Sealed UR12 device model on UxxxExceptUF300DeviceModelBase whose own code is
 * CreateModelAdditions, which returns eight additions. One DistanceAddition instance is both
 * listed itself and passed into the AnalogOutputAddition. The constructors only forward their
 * arguments.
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
	public sealed class UxxxDeviceModel3040 : UxxxExceptUF300DeviceModelBase
	{
		internal UxxxDeviceModel3040( //
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		public UxxxDeviceModel3040( //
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
			// Kept in a local so the same object can go into the array and into
			// AnalogOutputAddition. Creating a second one would give the analog output a different
			// distance addition from the one the model lists.
			var distanceAddition = new DistanceAddition(15, 530);

			// Here AnalogOutputAddition receives false as its second argument.
			return new IDeviceModelAddition[]
			{
				new QualityAddition(),
				new SonicConeAddition(),
				new BlueLedAddition(),
				new RedLedAddition(),

				new TeachFlagSp12Addition(),
				new TemperatureSettingsAddition(),

				distanceAddition,
				new AnalogOutputAddition(
					distanceAddition,
					false),
			};
		}
	}
}
