/*
 * UR12 device model whose additions match UxxxDeviceModel3046 except that DigitalOutput2Addition
 * takes the place of RedLedAddition. It also overrides AttachParameters: after the base
 * attachments, it adds a DigitalOutput2CircuitParameter with a single overwriting state. The
 * constructors only forward to UxxxExceptUF300DeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UR12
{
	public sealed class UxxxDeviceModel3048 : UxxxExceptUF300DeviceModelBase
	{
		internal UxxxDeviceModel3048( //
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer) : //
			base(
			variableSyncManager,
			deviceCommandFactory,
			builderContainer)
		{
		}


		public UxxxDeviceModel3048( //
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
			// This instance is only listed in the array; no other addition receives it.
			var distanceAddition = new DistanceAddition(15, 530);

			// There is no AnalogOutputAddition or ReflectorAddition here, and
			// DigitalOutput2Addition sits where other UR12 models list RedLedAddition.
			return new IDeviceModelAddition[]
			{
				new QualityAddition(),
				new SonicConeAddition(),
				new BlueLedAddition(),
				new DigitalOutput2Addition(),

				new TeachFlagSp12Addition(),
				new TemperatureSettingsAddition(),

				distanceAddition,
			};
		}


		protected override void AttachParameters()
		{
			// Base attachments run first; without this call this model would lose every parameter
			// the base method attaches.
			base.AttachParameters();

			// One DeviceState pairs the long value of Pnp with the Npn member of
			// DigitalOutputCircuitParameterBase.States. Npn's value gets no entry of its own,
			// unlike the two-way pairs in UxxxDeviceModel3044.
			AttachParameter<DigitalOutput2CircuitParameter>()
				.WithOverwritingStates(new[]
				{
					new DeviceState(
						(long)DigitalOutputCircuitParameterBase.States.Pnp,
						DigitalOutputCircuitParameterBase.States.Npn)
				});
		}
	}
}
