/*
 * A concrete, sealed device model that adds nothing to PADxxDeviceModelBase. Its constructor
 * passes the sensor, sync manager, command factory and builder container to the base, so its
 * signals, commands, parameters and validator are exactly those the base attaches.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.PADxx;

public sealed class PADxxDeviceModel1013 : PADxxDeviceModelBase
{
    public PADxxDeviceModel1013(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
}
