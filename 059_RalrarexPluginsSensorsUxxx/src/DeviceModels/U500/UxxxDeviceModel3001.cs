/*
 * Defines a sensor device model by the additions it supplies. The base class receives the services
 * and, in the public overload, the sensor. This class only decides which additions make up the
 * model, including a distance addition that another addition depends on.
 */
using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U500
{
  public sealed class UxxxDeviceModel3001 : UxxxExceptUF300DeviceModelBase
  {
    internal UxxxDeviceModel3001(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3001(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer,
      IConfigurationService service)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    /// <summary>
    /// Builds a new array on each call. One DistanceAddition instance is created first so that the
    /// same object is both listed in the model and handed to AnalogOutputAddition, which gives the
    /// analog output one distance setup shared with the model.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
      // The minimum of 15.0 and maximum of 1500.0 are passed as named arguments, so the bounds
      // cannot be swapped by argument order.
      var distance = new DistanceAddition(distanceMinRange: 15.0, distanceMaxRange: 1500.0);
      return new IDeviceModelAddition[]
      {
        new QualityAddition(),
        new SonicConeAddition(),
        new BlueLedAddition(),
        new TeachAddition(),
        new TeachFlagSp12Addition(),
        new TemperatureSettingsAddition(),
        distance,
        new AnalogOutputAddition(distance, true),
      };
    }
  }
}
