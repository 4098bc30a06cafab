/*
 * Sealed sensor device model that inherits everything from
 * UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase. It adds a distinct type only, and both
 * constructors forward every argument unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3081 : UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase
  {
    /// <summary>
    /// Internal overload that omits the sensor and passes only the three services to the base.
    /// </summary>
    internal UxxxDeviceModel3081(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3081(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
