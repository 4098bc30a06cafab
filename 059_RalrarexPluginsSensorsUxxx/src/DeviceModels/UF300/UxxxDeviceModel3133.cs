/*
 * Sensor device model built on UF300DeviceModelBase, which takes the services and the sensor. This
 * class fixes which UF300-specific additions the model has, here including a second digital output
 * alongside distance, quality, beam range, digital input, teach mode and switch mode.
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
  public sealed class UxxxDeviceModel3133 : UF300DeviceModelBase
  {
    internal UxxxDeviceModel3133(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3133(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    /// <summary>
    /// The expression body builds a new list on each call by copying an array literal. Every
    /// addition is a separate new instance with no shared objects. Fixed arguments select a
    /// sonic-cone beam range, true for the digital input, and false for both teach mode and switch
    /// mode.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() =>
      new List<IDeviceModelAddition>(new IDeviceModelAddition[]
      {
        new UF300DistanceAddition(),
        new UF300QualityAddition(),
        new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
        new UF300DigitalOutput2Addition(),
        new UF300DigitalInputAddition(true),
        new UF300TeachModeAddition(false),
        new UF300Ssc4SwitchModeAddition(false),
      });
  }
}
