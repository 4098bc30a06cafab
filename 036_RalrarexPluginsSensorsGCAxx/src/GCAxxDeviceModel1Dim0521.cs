/*
 * Sealed GCAxx device model that adds nothing of its own: its constructor hands the sensor,
 * variable sync manager, command factory and builder container straight to GCAxxDeviceModelBase,
 * which does all signal and parameter setup.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.GCAxx;

public sealed class GCAxxDeviceModel1Dim0521 : GCAxxDeviceModelBase
{
    #region Constructors

    public GCAxxDeviceModel1Dim0521(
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

    #endregion
}
