namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId255DeviceModel : OT200DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId255DeviceModel (
			Common.Devices.ISensor sensor,
			Common.Devices.IoLink.IVariableSyncManager variableSyncManager,
			Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory deviceCommandFactory,
			Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer builderContainer) :
				base (sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}
	}
}
