/*
 * Concrete model type that the factory returns for device id 1019; it adds nothing of its own and
 * passes the sensor, sync manager, command factory and builder container straight to
 * PTxxDeviceModelBase.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public sealed class PTxxDeviceModel1019 : PTxxDeviceModelBase
    {
        public PTxxDeviceModel1019(IIoLinkSensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
