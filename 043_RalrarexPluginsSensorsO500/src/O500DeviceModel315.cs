/*
 * Defines a sealed O500 device model variant whose only specific behaviour is handing
 * O500DeviceModelBase one analog-output addition configured in millibar.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.O500.DeviceModelAdditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.O500;

/// <inheritdoc />
public sealed class O500DeviceModel315 : O500DeviceModelBase
{
    /// <summary>
    /// Forwards all four dependencies unchanged to the base constructor and keeps no state of its
    /// own.
    /// </summary>
    public O500DeviceModel315(
        ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Each call builds a new one-element array, so callers never share an instance.
        return new IDeviceModelAddition[]
        {
                new AnalogOutputAddition(Common.Utils.Unit.Millibar),
        };
    }
}
