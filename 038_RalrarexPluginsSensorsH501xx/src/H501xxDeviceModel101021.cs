/*
 * Defines a sealed device model that adds nothing to the Mvp12 base beyond passing its four
 * dependencies straight through and reporting a hub title.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.H501xx.Base;

namespace Ralrarex.Plugins.Sensors.H501xx;

public sealed class H501xxDeviceModel101021 : H501xxDeviceModelMvp12Base
{
    public H501xxDeviceModel101021(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// The hub title is a fixed string, and the constructor has no body, so all setup happens
    /// further up the base chain.
    /// </summary>
    public override string HubTitle => "CH50I.M12";
}
