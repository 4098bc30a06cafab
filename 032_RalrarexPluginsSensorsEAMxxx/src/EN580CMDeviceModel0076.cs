/*
 * Concrete EN580C device model whose only addition to EN580CDeviceModelBase is implementing
 * IMultiturnDevice. It declares no members of its own, and its constructor just forwards all four
 * dependencies to the base.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.EAMxxx.Base;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.Sensors.EAMxxx;
public sealed class EN580CMDeviceModel0076 : EN580CDeviceModelBase, IMultiturnDevice
{
    public EN580CMDeviceModel0076(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }
}
