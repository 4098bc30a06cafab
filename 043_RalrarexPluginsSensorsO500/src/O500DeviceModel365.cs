/*
 * Declares a sealed O500 device model variant that differs from its base only by supplying a
 * single millibar analog-output addition.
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
public sealed class O500DeviceModel365 : O500DeviceModelBase
{
    /// <summary>
    /// Adds nothing beyond passing the sensor, sync manager, command factory and builder container
    /// straight to the base constructor.
    /// </summary>
    public O500DeviceModel365(
        ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // A fresh array is returned per call and holds exactly one addition, using millibar as its
        // unit.
        return new IDeviceModelAddition[]
        {
                new AnalogOutputAddition(Common.Utils.Unit.Millibar),
        };
    }
}
