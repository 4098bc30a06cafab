/*
 * Defines a device model class that adds no members of its own. Its constructor passes all four
 * dependencies unchanged to HOGxxxDeviceModelBase, so all of its behavior comes from that base
 * class.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

    public sealed class HOGxxxDeviceModel0x9999 : HOGxxxDeviceModelBase
    {
        public HOGxxxDeviceModel0x9999(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
