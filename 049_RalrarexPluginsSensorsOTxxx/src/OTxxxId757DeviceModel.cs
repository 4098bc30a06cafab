/*
 * Device model for the Id757 variant built on OT700DeviceModelBase. It adds a static two-point
 * teach, a current analog output and SSC X set point 2. Its distance range comes from the
 * inherited SSC1 set point lookup.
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
	public class OTxxxId757DeviceModel : OT700DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId757DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// Process limits are 100 to 2700 and the output spans 4 to 20 amperes, so the output
			// range starts above zero. Alarm mode freeze is on, and an X factor of 1 leaves
			// process values unscaled.
			var limiterDescription = new AnalogOutputLimitDescription
			{
				ProcessMaxLimit = 2700,
				ProcessMinLimit = 100,
				ValueMaxLimit = 20,
				ValueMinLimit = 4
			};
			// analog output addition
			var analogOutputAddition
				= new AnalogOutputAddition(Unit.Ampere, limiterDescription, withAlarmModeFreeze: true, outputXFactor: 1);

			// Apart from the ampere unit and the 4 to 20 output range, this list matches the Id755
			// model's additions in both content and order.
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
