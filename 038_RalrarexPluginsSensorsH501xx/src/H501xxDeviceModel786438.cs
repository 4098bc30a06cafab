/*
 * Adds a sealed model to the Mvp8 base that differs from it only in the hub title; the constructor
 * passes the sensor, sync manager, command factory and builder container straight through.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.H501xx.Base;

namespace Ralrarex.Plugins.Sensors.H501xx;

public sealed class H501xxDeviceModel786438 : H501xxDeviceModelMvp8Base
{
    public H501xxDeviceModel786438(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// A constant title with no other override beside it.
    /// </summary>
    public override string HubTitle => "MVP8";
}
