/*
 * Specializes the OM60 base device model by supplying exactly one model addition, an
 * AnalogVoltageAddition, through the CreateModelAdditions override. Both constructors only pass
 * their dependencies on to the base class; the public one also takes an ISensor, while the
 * internal one omits it.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.OM60.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.OM60;

public sealed class OM60VoltageDeviceModel : OM60DeviceModelBase
{
    internal OM60VoltageDeviceModel(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public OM60VoltageDeviceModel(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
    {
    }

    /// <summary>
    /// Builds a new single-element array on every call, so separate calls never share an addition
    /// instance.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new AnalogVoltageAddition()
        };
    }
}
