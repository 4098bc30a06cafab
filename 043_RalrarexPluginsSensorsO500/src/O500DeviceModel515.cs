/*
 * Provides a sealed O500 device model variant whose sole customization is one analog-output
 * addition in millibar, given to O500DeviceModelBase.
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
public sealed class O500DeviceModel515 : O500DeviceModelBase
{
    /// <summary>
    /// Only forwards its four injected dependencies to the base constructor and has no body of its
    /// own.
    /// </summary>
    public O500DeviceModel515(
        ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Allocates a new single-entry array on every call, carrying the millibar analog-output
        // addition.
        return new IDeviceModelAddition[]
        {
            new AnalogOutputAddition(Common.Utils.Unit.Millibar),
        };
    }
}
