using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId321DeviceModel : OT200DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId321DeviceModel (ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base (sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}
	}
}
