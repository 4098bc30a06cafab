/*
 * Sensor device model whose base receives the services and sensor, while this class only chooses
 * its additions. Among them is a reflector addition tied to the model's own distance addition.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200
{
  public sealed class UxxxDeviceModel3085 : UxxxExceptUF300DeviceModelBase
  {
    internal UxxxDeviceModel3085(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3085(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    /// <summary>
    /// Creates one DistanceAddition and passes that same instance to ReflectorAddition as well as
    /// listing it last. The reflector addition therefore works on the same distance object that the
    /// model holds, not on a copy.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
      // Uses the parameterless constructor, so no range bounds are set here, unlike the ranged
      // distance addition in the U500 model.
      var distance = new DistanceAddition();
      return new IDeviceModelAddition[]
      {
        new ReflectorAddition(distance),
        new QualityAddition(),
        new SonicConeAddition(),
        new QTeachAddition(),
        new BlueLedAddition(),
        new RedLedAddition(),
        new TeachFlagSp12Addition(),
        new TemperatureSettingsAddition(),
        distance,
      };
    }
  }
}
