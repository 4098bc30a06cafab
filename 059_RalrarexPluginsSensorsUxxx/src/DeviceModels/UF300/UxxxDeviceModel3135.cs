/*
 * Sensor device model built on UF300DeviceModelBase, which receives the services and sensor. This
 * class only sets its list of UF300 additions, which uses a reflector addition where a related
 * model has a second digital output.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300
{
  public sealed class UxxxDeviceModel3135 : UF300DeviceModelBase
  {
    internal UxxxDeviceModel3135(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3135(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    /// <summary>
    /// A new list is copied from an array literal on every call, and each addition is constructed
    /// independently, sharing nothing. The beam range is fixed to the sonic-cone type, the digital
    /// input flag is true, and the teach mode and switch mode flags are false.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() =>
      new List<IDeviceModelAddition>(new IDeviceModelAddition[]
      {
        new UF300DistanceAddition(),
        new UF300QualityAddition(),
        new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
        new UF300ReflectorAddition(),
        new UF300DigitalInputAddition(true),
        new UF300TeachModeAddition(false),
        new UF300Ssc4SwitchModeAddition(false),
      });
  }
}
