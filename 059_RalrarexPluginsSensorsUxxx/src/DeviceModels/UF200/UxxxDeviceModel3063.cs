/*
 * Sensor device model that adds nothing to UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase
 * except a separate sealed type. Both constructors hand their arguments to the base as they are.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3063 : UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase
  {
    /// <summary>
    /// Internal overload that takes no sensor and forwards only the three services.
    /// </summary>
    internal UxxxDeviceModel3063(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3063(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
