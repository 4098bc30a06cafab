/*
 * Concrete sealed EN580C device model that adds nothing to EN580CDeviceModelBase. Unlike
 * EN580CMDeviceModel0076, it does not implement IMultiturnDevice, and its constructor only
 * forwards its dependencies to the base.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.EAMxxx.Base;

namespace Ralrarex.Plugins.Sensors.EAMxxx;
public sealed class EN580CSDeviceModel0074 : EN580CDeviceModelBase
{
    public EN580CSDeviceModel0074(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }
}
