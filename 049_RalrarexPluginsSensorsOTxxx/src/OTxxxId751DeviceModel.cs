/*
 * Device model for the Id751 variant built on OT700DeviceModelBase. It adds the static two-point
 * teach, a second digital output circuit and SSC X set point 2, with no analog output addition.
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
	public class OTxxxId751DeviceModel : OT700DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId751DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// Each call returns fresh addition instances in this order: teach, digital output,
			// then set point 2.
			return new IDeviceModelAddition[]
			{
				// static teach 2 point
				new TeachStatic2PointAddition(),
				// digital output 2 circuit
				new DigitalOutput2CircuitParameterAddition(),
				// ssc x set point 2
				new SscXSetPoint2Addition(),
			};
		}
	}
}
