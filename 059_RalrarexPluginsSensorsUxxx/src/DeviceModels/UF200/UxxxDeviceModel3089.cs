using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  /// <summary>
  /// Sensor device model that adds nothing to UxxxTeachModeSettingsAndReflectorDeviceModelBase but
  /// a distinct sealed type. Its two constructors hand every argument to the base as they are.
  /// </summary>
  public sealed class UxxxDeviceModel3089 : UxxxTeachModeSettingsAndReflectorDeviceModelBase
  {
    /// <summary>
    /// Internal overload that takes no sensor and forwards only the three services.
    /// </summary>
    internal UxxxDeviceModel3089(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3089(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
