/*
 * Defines a sealed O500 device model variant that hands O500DeviceModelBase one analog-output
 * addition in bar rather than millibar.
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
public sealed class O500DeviceModel517 : O500DeviceModelBase
{
    /// <summary>
    /// Passes every injected dependency unchanged to the base constructor and adds no state.
    /// </summary>
    public O500DeviceModel517(
        ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Returns a new one-element array per call, and its unit is Bar, unlike the three millibar
        // models.
        return new IDeviceModelAddition[]
        {
            new AnalogOutputAddition(Common.Utils.Unit.Bar),
        };
    }
}
