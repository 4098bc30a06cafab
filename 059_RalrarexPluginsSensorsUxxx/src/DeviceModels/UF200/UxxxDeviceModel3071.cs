/*
 * Sensor device model with no logic of its own, relying entirely on
 * UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase. The class supplies a separate sealed
 * type, and its two constructors pass their arguments through unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3071 : UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase
  {
    /// <summary>
    /// Internal overload taking no sensor, forwarding the three services to the matching base
    /// constructor.
    /// </summary>
    internal UxxxDeviceModel3071(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3071(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }
  }
}
