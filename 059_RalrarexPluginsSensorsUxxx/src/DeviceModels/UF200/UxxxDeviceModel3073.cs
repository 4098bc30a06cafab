/*
 * Sealed sensor device model whose behaviour all comes from
 * UxxxTeachModeSettingsAndNoPointScalerDeviceModelBase. It overrides nothing, and both
 * constructors forward every argument unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3073 : UxxxTeachModeSettingsAndNoPointScalerDeviceModelBase
  {
    /// <summary>
    /// Internal overload without a sensor, passing the three services to the base.
    /// </summary>
    internal UxxxDeviceModel3073(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3073(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
