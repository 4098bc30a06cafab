/*
 * Sets up the multi-object sensor model with FFT support on top of the multi-object base model. It
 * is the only model here that adds an FftAddition and attaches DeviceFftService. Its service and
 * parameter overrides add their own entries before calling the base version. Its signal override
 * attaches error signals and, for eight objects, speed, distance and confidence signals, each
 * under an explicit id. It makes no call to base.AttachSignals, so that override never runs the
 * base class's signal attachments.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Led;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.MultiObject;

/// <summary>
/// Firmware 3.0
/// </summary>
public class DeviceModelR600V_M8F_03_00_00 : DeviceModelR600VMultiObjectDeviceModelBase
{
  /// <inheritdoc />
  public DeviceModelR600V_M8F_03_00_00(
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
    // This is the same address and baud-rate pair as the other models, plus an FFT addition;
    // AttachServices below attaches DeviceFftService alongside it.
    return new IDeviceModelAddition[]
    {
      new AddressAddition(false),
      new BaudRateAddition(),
      new FftAddition(),
    };
  }

  /// <inheritdoc />
  protected override void AttachServices()
  {
    // Because this runs before base.AttachServices, the FFT service precedes any services the base
    // adds.
    AttachService<DeviceFftService>();
    base.AttachServices();
  }

  /// <inheritdoc />
  protected override void AttachParameters()
  {
    AttachParameter<MaxDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    AttachParameter<MinDistanceParameter>()
      .WithMaxLimit(8.5)
      .WithMinLimit(0.3);

    // Here raw 0 means hard or strong targets and raw 1 means weak targets. The ground canopy
    // model maps the same parameter's 0 and 1 to ground crop and calibration instead.
    AttachParameter<DetectionModeParameter>()
      .WithOverwritingStates(
        new DeviceState(0, DetectionModeParameter.States.HardStrongTargets),
        new DeviceState(1, DetectionModeParameter.States.WeakTargets));

    // These four parameters are attached without limits, state tables or formats set in this
    // class.
    AttachParameter<MainMessageOutputMode>();
    AttachParameter<LedDisplayModeParameter>();
    AttachParameter<MeasurementModeParameter>();
    AttachParameter<SensitivityParameter>();

    // The limits 0 and 255 fit in one byte; the hexadecimal format shows 255 as FF.
    AttachParameter<Pdu1DestinationAddressParameter>()
      .WithMaxLimit(255)
      .WithMinLimit(0)
      .WithNumberFormat(NumberFormat.HexaDecimal);

    // This call comes last, so the base parameters follow all those attached above.
    base.AttachParameters();
  }


  /// <inheritdoc />
  protected override void AttachSignals()
  {
    // error signals
    AttachSignal<ReversibleErrorCodeSignal>();
    AttachSignal<ReversibleErrorInfoSignal>();
    AttachSignal<IrreversibleErrorCodeSignal>();
    AttachSignal<IrreversibleErrorInfoSignal>();

    // Ids follow the pattern Obj_n_speed, Obj_n_distance and Obj_n_signal_quality for n from 1 to
    // 8. Because each id is set as a string here, it does not come from the signal class name.
    AttachSignal<SpeedObject1Signal>()
      .WithId("Obj_1_speed");
    AttachSignal<SpeedObject2Signal>()
      .WithId("Obj_2_speed");
    AttachSignal<SpeedObject3Signal>()
      .WithId("Obj_3_speed");
    AttachSignal<SpeedObject4Signal>()
      .WithId("Obj_4_speed");
    AttachSignal<SpeedObject5Signal>()
      .WithId("Obj_5_speed");
    AttachSignal<SpeedObject6Signal>()
      .WithId("Obj_6_speed");
    AttachSignal<SpeedObject7Signal>()
      .WithId("Obj_7_speed");
    AttachSignal<SpeedObject8Signal>()
      .WithId("Obj_8_speed");

    AttachSignal<DistanceObject1Signal>()
      .WithId("Obj_1_distance");
    AttachSignal<DistanceObject2Signal>()
      .WithId("Obj_2_distance");
    AttachSignal<DistanceObject3Signal>()
      .WithId("Obj_3_distance");
    AttachSignal<DistanceObject4Signal>()
      .WithId("Obj_4_distance");
    AttachSignal<DistanceObject5Signal>()
      .WithId("Obj_5_distance");
    AttachSignal<DistanceObject6Signal>()
      .WithId("Obj_6_distance");
    AttachSignal<DistanceObject7Signal>()
      .WithId("Obj_7_distance");
    AttachSignal<DistanceObject8Signal>()
      .WithId("Obj_8_distance");

    // The confidence signals use the id suffix signal_quality, not confidence.
    AttachSignal<ConfidenceObject1Signal>()
      .WithId("Obj_1_signal_quality");
    AttachSignal<ConfidenceObject2Signal>()
      .WithId("Obj_2_signal_quality");
    AttachSignal<ConfidenceObject3Signal>()
      .WithId("Obj_3_signal_quality");
    AttachSignal<ConfidenceObject4Signal>()
      .WithId("Obj_4_signal_quality");
    AttachSignal<ConfidenceObject5Signal>()
      .WithId("Obj_5_signal_quality");
    AttachSignal<ConfidenceObject6Signal>()
      .WithId("Obj_6_signal_quality");
    AttachSignal<ConfidenceObject7Signal>()
      .WithId("Obj_7_signal_quality");
    AttachSignal<ConfidenceObject8Signal>()
      .WithId("Obj_8_signal_quality");
  }
}
