namespace Ralrarex.Plugins.Sensors.Selrivan;

using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;

/// <summary>
/// The model of device 2025, which the type provider names: the base model with the LED settings
/// (which LEDs it has, the addition reads from the model's type).
/// </summary>
public sealed class SelrivanDeviceModel2025 : SelrivanDeviceModelBase
{
    public SelrivanDeviceModel2025(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new LedSettingsAddition()
        };
    }
}
