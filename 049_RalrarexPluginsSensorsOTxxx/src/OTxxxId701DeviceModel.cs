/*
 * Device model for the Id701 variant built on OT700DeviceModelBase. It adds only the static
 * two-point teach and SSC X set point 2 additions, with no analog or digital output addition.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId701DeviceModel : OT700DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId701DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// A new array is built on each call, and the additions appear in the order listed.
			return new IDeviceModelAddition[]
			{
				// static teach 2 point
				new TeachStatic2PointAddition(),
				// ssc x set point 2
				new SscXSetPoint2Addition(),
			};
		}
	}
}
