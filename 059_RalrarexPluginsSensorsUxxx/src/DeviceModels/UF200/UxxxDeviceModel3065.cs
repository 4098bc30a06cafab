/*
 * Sealed sensor device model whose whole behaviour is inherited from
 * UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase. It declares no overrides, and its two
 * constructors pass every argument to the base unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3065 : UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase
  {
    /// <summary>
    /// Internal overload with no sensor argument, forwarding the three services.
    /// </summary>
    internal UxxxDeviceModel3065(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3065(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
