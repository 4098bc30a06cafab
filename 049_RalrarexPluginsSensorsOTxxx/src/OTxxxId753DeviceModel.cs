/*
 * Device model for the Id753 variant built on OT700DeviceModelBase. Its only addition is a second
 * digital output circuit, with no static teach, set point 2 or analog output addition.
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
	public class OTxxxId753DeviceModel : OT700DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId753DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// A single-element array, so this model gains none of the teach or set point additions
			// that other OT700 variants list.
			return new IDeviceModelAddition[]
			{
				// digital output 2 circuit
				new DigitalOutput2CircuitParameterAddition(),
			};
		}
	}
}
