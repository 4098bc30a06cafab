/*
 * Device model for the Id755 variant built on OT700DeviceModelBase. It adds a static two-point
 * teach, a voltage analog output and SSC X set point 2. It does not override GetDistanceRange, so
 * its distance range still comes from the SSC1 set point limiter.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.OTxxx.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId755DeviceModel : OT700DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId755DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// Process limits are 100 to 2700 and the output spans 0 to 10 volts. Alarm mode freeze
			// is on, and an X factor of 1 leaves process values unscaled.
			var limiterDescription = new AnalogOutputLimitDescription
			{
				ProcessMaxLimit = 2700,
				ProcessMinLimit = 100,
				ValueMaxLimit = 10,
				ValueMinLimit = 0
			};
			// analog output addition
			var analogOutputAddition
				= new AnalogOutputAddition(Unit.Volt, limiterDescription, withAlarmModeFreeze: true, outputXFactor: 1);

			// The analog output sits between the teach and set point 2 additions, and each call
			// builds new instances.
			return new IDeviceModelAddition []
			{
				// static teach 2 point
				new TeachStatic2PointAddition(),
				analogOutputAddition,
				// ssc x set point 2
				new SscXSetPoint2Addition(),
			};
		}
	}
}
