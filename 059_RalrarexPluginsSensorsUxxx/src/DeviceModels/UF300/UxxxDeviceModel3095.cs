/*
 * Defines a sealed UF300 device model whose only logic of its own is the override of
 * CreateModelAdditions, which returns a fixed array of seven UF300 additions. Both constructors
 * pass their arguments straight to UF300DeviceModelBase, one with an ISensor and one without.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300
{
	public sealed class UxxxDeviceModel3095 : UF300DeviceModelBase
	{
		/// <summary>
		/// This overload is internal and takes no ISensor, so code outside this assembly can only
		/// build the model through the public overload below.
		/// </summary>
		internal UxxxDeviceModel3095( //
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		public UxxxDeviceModel3095( //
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
			// A new array is built on every call, so each call returns fresh addition instances
			// and none are shared between calls.
			return new IDeviceModelAddition[]
			{
				// Distance
				new UF300DistanceAddition(),
				new UF300AnalogOutputAddition(UF300AnalogOutputAddition.OutputUnit.Current),

				// Quality
				new UF300QualityAddition(),

				// Beam Range
				new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),

				// Digital Input
				new UF300DigitalInputAddition(),

				// Others
				new UF300TeachModeAddition(),
				new UF300Ssc4SwitchModeAddition(),
			};
		}
	}
}
