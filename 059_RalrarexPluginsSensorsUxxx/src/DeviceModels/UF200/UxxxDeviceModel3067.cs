/*
 * Sensor device model with no members beyond constructors; everything it does comes from
 * UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase. The sealed class gives that base a
 * distinct type, and both constructors forward their arguments unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3067 : UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase
  {
    /// <summary>
    /// Internal overload that omits the sensor and passes only the three services to the base.
    /// </summary>
    internal UxxxDeviceModel3067(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3067(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
