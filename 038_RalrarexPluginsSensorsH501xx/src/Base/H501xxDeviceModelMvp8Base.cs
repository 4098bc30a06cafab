/*
 * Declares a device model variant that adds nothing to H501xxDeviceModelBase beyond overriding
 * HubTitle: it forwards its four dependencies and keeps the inherited signals and parameters
 * unchanged.
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Base
{
    public class H501xxDeviceModelMvp8Base : H501xxDeviceModelBase
    {
        public H501xxDeviceModelMvp8Base(Common.Devices.ISensor sensor, Common.Devices.IoLink.IVariableSyncManager variableSyncManager, Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory deviceCommandFactory, Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        public override string HubTitle { get; }

    }
}
