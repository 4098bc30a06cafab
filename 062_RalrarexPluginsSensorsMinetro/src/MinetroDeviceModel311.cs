/*
 * Defines a Minetro variant with a distance range of 26 to 345. The same two overridden range
 * values bound both the distance signal and the set point 1 parameter, so reported values and
 * allowed set points share one window. The signal is scaled by 0.1, and any value outside the
 * window is replaced with NaN. Set point, polarity, teach state and teach channel parameters are
 * each bound to a named device variable, and an IODD 1.1.0 validator is attached.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
	public sealed class MinetroDeviceModel311 : MinetroDeviceModelBase
	{
		public MinetroDeviceModel311(
			ISensor sensor,
			IVariableSyncManager variableSyncManager,
			IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <summary>
		/// Lower bound of the distance window. AttachSignals and AttachParameters both read it, so
		/// changing it moves the NaN cutoff and the set point minimum together.
		/// </summary>
		public override float DistanceMinRangeValue => 26f;

		public override float DistanceMaxRangeValue => 345f;

		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
		{
			return new[]
			{
				new StaticTeachSetPoint1Addition(commandTitle: "Teach SP1")
			};
		}

		protected override void AttachSignals()
		{
			// The base signals are attached first, and the distance signal is then configured on
			// top of them.
			base.AttachSignals();

			// make sure values out of range can't be reported
			AttachSignal<DistanceSignal>()
				.WithFactor(0.1)
				.WithNaNThresholdForScaledValue(
					scaledValue => scaledValue > DistanceMaxRangeValue
						? double.NaN
						: scaledValue < DistanceMinRangeValue
							? double.NaN
							: scaledValue);
		}

		protected override void AttachParameters()
		{
			base.AttachParameters();

			// Bounding set point 1 with the same window keeps a user from entering a set point
			// that the signal would report only as NaN.
			AttachParameter<Bdc1SetPoint1Parameter>()
				.WithVariableId("V_BDC1_Setpoints")
				.WithMinLimit(DistanceMinRangeValue)
				.WithMaxLimit(DistanceMaxRangeValue);

			AttachParameter<BdcPolarityParameter>()
				.WithVariableId("V_BDC1_Config");

			AttachParameter<TeachStateParameter>()
				.WithVariableId("V_TeachStatus");

			AttachParameter<TeachChannelSelectionParameter>()
				.WithVariableId("V_TeachChannel");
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
