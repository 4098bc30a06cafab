namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId253DeviceModel : OT200DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId253DeviceModel (
			Common.Devices.ISensor sensor,
			Common.Devices.IoLink.IVariableSyncManager variableSyncManager,
			Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory deviceCommandFactory,
			Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer builderContainer) :
				base (sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}
	}
}
