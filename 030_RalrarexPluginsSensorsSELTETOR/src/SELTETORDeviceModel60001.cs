/*
 * Sealed device model that passes its four constructor dependencies unchanged to
 * SELTETORDeviceModelBase. It changes only the model additions, supplying a single
 * VoltageAnalogOutputAddition.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR;

using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.SELTETOR.DeviceModelAdditions;

public sealed class SELTETORDeviceModel60001 : SELTETORDeviceModelBase
{
    #region constructors and destructors

    public SELTETORDeviceModel60001(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
    }

    #endregion

    #region methods

    /// <summary>
    /// Returns a one-element array, so this model contributes exactly one addition. Each call
    /// creates a new VoltageAnalogOutputAddition, so no instance is shared between calls.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new VoltageAnalogOutputAddition()
        };
    }

    #endregion
}
