/*
 * Sets up one ground canopy sensor model by choosing its additions, signals and parameters on top
 * of the ground canopy base model. Each override calls its base version first and then attaches
 * its own entries, so the base class's attachments come before these. Parameters are narrowed
 * through chained builder calls that set limits, raw-value-to-state tables and a number format.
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
using Ralrarex.Plugins.Sensors.R600V.Signals;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.GroundCanopy;

/// <summary>
/// Ground canopy, firmware 1.16
/// </summary>
public class DeviceModelR600V_MOF_01_16_00 : DeviceModelR600VGroundCanopyBase
{
  /// <inheritdoc />
  public DeviceModelR600V_MOF_01_16_00(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(
    sensor, variableSyncManager, deviceCommandFactory, builderContainer)
  {
  }


  /// <inheritdoc />
  protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
  {
    // A new array is returned on each call; the multi-object 1.1 and single-object 2.0 models use
    // the same address and baud-rate pair.
    return new IDeviceModelAddition[]
    {
      new AddressAddition(false),
      new BaudRateAddition()
    };
  }


  /// <inheritdoc />
  protected override void AttachSignals()
  {
    base.AttachSignals();

    AttachSignal<StatusSignal>();
  }

  /// <inheritdoc />
  protected override void AttachParameters()
  {
    base.AttachParameters();

    // Maximum distance has limits of 0.2 and 6. Minimum distance, below, shares the upper limit of
    // 6 but may go down to 0.
    AttachParameter<MaxDistanceParameter>()
      .WithMaxLimit(6)
      .WithMinLimit(0.2);

    AttachParameter<MinDistanceParameter>()
      .WithMaxLimit(6)
      .WithMinLimit(0);

    AttachParameter<SensitivityParameter>();

    // Raw value 0 is shown as Off and 1 as On; no other raw values are named for this model.
    AttachParameter<MainMessageOutputMode>()
      .WithOverwritingStates(
        new DeviceState(0, MainMessageOutputMode.GeneralStates.Off), 
        new DeviceState(1, MainMessageOutputMode.GeneralStates.On));

    // For this model, raw 0 means ground crop and raw 1 means calibration.
    AttachParameter<DetectionModeParameter>()
      .WithOverwritingStates(
        new DeviceState(0, DetectionModeParameter.States.GroundCrop),
        new DeviceState(1, DetectionModeParameter.States.Calibration));
    
    // The limits 0 and 255 fit in one byte, and the hexadecimal format shows 255 as FF.
    AttachParameter<Pdu1DestinationAddressParameter>()
      .WithMaxLimit(255)
      .WithMinLimit(0)
      .WithNumberFormat(NumberFormat.HexaDecimal);
  }
}
