/*
 * Sets up the single-object sensor model on top of the single-object base model. Its parameter and
 * signal overrides call the base version first and then attach their own entries. The parameters
 * are distance limits, sensitivity and output-mode state tables, output filter settings and a
 * hexadecimal destination address. The signals are error code and info signals plus a target speed
 * signal. The state tables map raw device values to named states.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Output;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.SingleObject;

/// <summary>
/// Single object, firmware 2.0
/// </summary>
public class DeviceModelR600V_SOF_02_00_00 : DeviceModelR600VSingleObjectDeviceModel
{
  /// <inheritdoc />
  public DeviceModelR600V_SOF_02_00_00(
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
    base.AttachParameters();

    // Both distance parameters share the limits 0.3 and 8.5.
    AttachParameter<MaxDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    AttachParameter<MinDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    // Raw values 0, 1 and 2 map to low, normal and high sensitivity, and the parameter is shown in
    // decibels.
    AttachParameter<SensitivityParameter>()
      .WithOverwritingStates(
        new DeviceState(0, SensitivityParameter.States.LowSensitivity),
        new DeviceState(1, SensitivityParameter.States.NormalSensitivity),
        new DeviceState(2, SensitivityParameter.States.HighSensitivity))
      .WithUnit(Unit.Decibel);

    // The table skips raw values 2 to 10. Only 0 (Off), 1 (Standard), 11 (reversible error
    // message) and 12 (irreversible error message) are named.
    AttachParameter<MainMessageOutputMode>()
      .WithOverwritingStates(
        new DeviceState(0, MainMessageOutputMode.GeneralStates.Off),
        new DeviceState(1, MainMessageOutputMode.GeneralStates.Standard),
        new DeviceState(11, MainMessageOutputMode.States.ReversibleErrMsg),
        new DeviceState(12, MainMessageOutputMode.States.IrreversibleErrMsg));

    AttachParameter<SensitivityParameter>();

    // The five output filter and selection parameters are attached without limits or state tables
    // set in this class.
    AttachParameter<OutputFilterModeParameter>();
    AttachParameter<OutputFilterHistoryLengthParameter>();
    AttachParameter<OutputFilterCyclesParameter>();
    AttachParameter<OutputFilterConstantParameter>();
    AttachParameter<OutputDistanceSelectionParameter>();

    // The limits 0 and 255 fit in one byte; the hexadecimal format shows 255 as FF.
    AttachParameter<Pdu1DestinationAddressParameter>()
      .WithMaxLimit(255)
      .WithMinLimit(0)
      .WithNumberFormat(NumberFormat.HexaDecimal);
  }


  /// <inheritdoc />
  protected override void AttachSignals()
  {
    base.AttachSignals();

    // The error signals come as code and info pairs, one pair for reversible errors and one for
    // irreversible errors.
    AttachSignal<ReversibleErrorCodeSignal>();
    AttachSignal<ReversibleErrorInfoSignal>();
    AttachSignal<IrreversibleErrorCodeSignal>();
    AttachSignal<IrreversibleErrorInfoSignal>();

    // Only one speed signal is attached, unlike the eight per-object speed signals of the
    // multi-object 3.0 model.
    AttachSignal<TargetSpeedSignal>();
  }
}
