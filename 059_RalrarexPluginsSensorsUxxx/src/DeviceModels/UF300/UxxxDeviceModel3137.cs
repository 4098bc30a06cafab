/*
 * Sensor device model built on UF300DeviceModelBase, which takes the services and sensor. This
 * class only chooses its UF300 additions, adding an analog output set to current between the
 * distance and quality additions.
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
  public sealed class UxxxDeviceModel3137 : UF300DeviceModelBase
  {
    internal UxxxDeviceModel3137(
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    public UxxxDeviceModel3137(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    { }

    /// <summary>
    /// Returns a new list copied from an array literal on each call. No addition instance is
    /// shared: the analog output gets no reference to the distance addition and is configured only
    /// by its output unit. The beam range is fixed to sonic cone, the digital input flag is true,
    /// and the teach mode and switch mode flags are false.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() =>
      new List<IDeviceModelAddition>(new IDeviceModelAddition[]
      {
        new UF300DistanceAddition(),
        new UF300AnalogOutputAddition(UF300AnalogOutputAddition.OutputUnit.Current),
        new UF300QualityAddition(),
        new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
        new UF300DigitalInputAddition(true),
        new UF300TeachModeAddition(false),
        new UF300Ssc4SwitchModeAddition(false),
      });
  }
}
