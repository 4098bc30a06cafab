/*
 * Sealed Mvp12 model with a pass-through constructor; apart from its class name, it differs from
 * the model titled CH50I.M12 only in the hub title it returns.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.H501xx.Base;

namespace Ralrarex.Plugins.Sensors.H501xx;

public sealed class H501xxDeviceModel786442 : H501xxDeviceModelMvp12Base
{
    public H501xxDeviceModel786442(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Fixed string; nothing else is overridden here.
    /// </summary>
    public override string HubTitle => "MVP12";
}
