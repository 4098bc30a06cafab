/*
 * Concrete O40 device model that adds nothing of its own. It passes its four dependencies to
 * O40DeviceModelBase, so all its signals, commands, parameters and validators come from that base
 * class.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.O40;

public sealed class O40DeviceModel41 : O40DeviceModelBase
{
    public O40DeviceModel41(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
}
