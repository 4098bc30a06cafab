/*
 * Declares a sealed model on the Mvp8 base whose constructor only forwards its four dependencies,
 * so the one thing it adds to that base is the hub title it reports.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.H501xx.Base;

namespace Ralrarex.Plugins.Sensors.H501xx;

public sealed class H501xxDeviceModel101023 : H501xxDeviceModelMvp8Base
{
    public H501xxDeviceModel101023(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Returned as a fixed string on every read.
    /// </summary>
    public override string HubTitle => "CH50I.M8";
}
