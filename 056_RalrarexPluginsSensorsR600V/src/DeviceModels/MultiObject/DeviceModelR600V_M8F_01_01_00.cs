/*
 * Sets up a multi-object sensor model on top of the multi-object base model. It adds address and
 * baud-rate additions, a status signal, and distance and sensitivity parameters. The signal
 * override calls the base version first, but the parameter override attaches its own parameters
 * before calling the base version, so these three come ahead of any the base adds.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.MultiObject;

/// <summary>
/// Firmware 1.1
/// </summary>
public class DeviceModelR600V_M8F_01_01_00 : DeviceModelR600VMultiObjectDeviceModelBase
{
  /// <inheritdoc />
  public DeviceModelR600V_M8F_01_01_00(
    ISensor sensor,
    IVariableSyncManager variableSyncManager,
    IDeviceCommandFactory deviceCommandFactory,
    IBuilderContainer builderContainer
    ) : base(
      sensor,
      variableSyncManager,
      deviceCommandFactory,
      builderContainer)
  {
  }


  /// <inheritdoc />
  protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
  {
    return new IDeviceModelAddition[]
    {
      new AddressAddition(false),
      new BaudRateAddition()
    };
  }


  /// <inheritdoc />
  protected override void AttachParameters()
  {
    // Both distance parameters share the limits 0.3 and 8.5, so minimum and maximum distance
    // accept the same range.
    AttachParameter<MaxDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    AttachParameter<MinDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    AttachParameter<SensitivityParameter>();
    // This call comes last, so the base class's parameters are attached after the three above.
    base.AttachParameters();
  }


  /// <inheritdoc />
  protected override void AttachSignals()
  {
    // The base signals are attached before the status signal.
    base.AttachSignals();

    AttachSignal<StatusSignal>();
  }
}
