/*
 * Sealed device model that forwards its four constructor dependencies unchanged to
 * SELTETORDeviceModelBase and overrides nothing, so all of its behavior comes from the base class.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public sealed class SELTETORDeviceModel60005 : SELTETORDeviceModelBase
{
    #region constructors and destructors

    public SELTETORDeviceModel60005(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
    }

    #endregion
}
