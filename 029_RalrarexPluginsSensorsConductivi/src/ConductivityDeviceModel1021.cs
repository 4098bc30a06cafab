using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Plugins.Sensors.Conductivity.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
  /// <summary>
  /// Contains the "model" for the PAC Memosens conductivity sensor (part of the MVC
  /// structure of this plugin). It is a bridge between the pure "data" retrieved from
  /// the physical device, the Ralrarex.FAS application (UI), and anything that DIRECTLY
  /// works with that raw data - so this is the layer where calculations for
  /// processing the pure device data should be made so that the UI (/FAS) is made
  /// completely ignorant of the underlying device specifics as possible.
  /// </summary>
  public class ConductivityDeviceModel1021 : ConductivityDeviceModelBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sensor"></param>
    /// <param name="variableSyncManager"></param>
    /// <param name="deviceCommandFactory"></param>
    /// <param name="builderContainer"></param>
    public ConductivityDeviceModel1021(ISensor sensor, IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Returns all differing model additions that are relevant to the PAC Memosens
    /// conductivity sensor.
    /// </summary>
    /// <returns>Model additions.</returns>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
      // Eight additions. This model has two concentration tables where the AFI models have four,
      // and it also adds condition monitoring, display menu and resistance calibration.
      return new IDeviceModelAddition[]
      {
        new ConditionMonitoringAddition(),
        new AdditionalInputSettingsAddition(),
        new PACxxTemperatureCompensationAddition(),
        new PACxxOutputAddition(),
        new PACxxSwitchAddition(),
        new DisplayMenuAddition(),
        new ConcentrationTableAddition(ConcentrationTableAddition.NumberOfTablesEnum.Two),
        new CalibrateResistanceAddition()
      };
    }

    /// <inheritdoc />
    protected override void AttachParameters()
    {
      base.AttachParameters();
      AttachParameter<SelModeParameter>();
      // Device values 0 and 2 are mapped to Internal and Fixed; no other value is listed here.
      AttachParameter<TemperatureSourceParameter>().WithOverwritingStates(new[] { new DeviceState(0, TemperatureSourceParameter.States.Internal), new DeviceState(2, TemperatureSourceParameter.States.Fixed) });
    }

    /// <inheritdoc />
    protected override void AttachSignals()
    {
      base.AttachSignals();

      // Every signal below reads its sources through this one parameter, so it is looked up once
      // and passed to each.
      ITemperatureUnitParameter temperatureUnitParameter = GetParameter<ITemperatureUnitParameter>();
      // Subindexes 1 to 10 follow attach order. State signals use GetStateSignalDescriptions, and
      // numeric ones pass a scale factor to GetNumericSignalDescriptions.
      AttachSignal<TemperatureUnitSignal>().WithMultipleSources(temperatureUnitParameter, GetStateSignalDescriptions("Temperature unit", 1));
      AttachSignal<AlarmStateSignal>().WithMultipleSources(temperatureUnitParameter, GetStateSignalDescriptions("Active alarms", 2));
      // There are two switch outputs here, where the AFI models attach only Ssc1StateSignal.
      AttachSignal<Ssc2StateSignal>().WithMultipleSources(temperatureUnitParameter, GetStateSignalDescriptions("Switch 2 output", 3));
      AttachSignal<Ssc1StateSignal>().WithMultipleSources(temperatureUnitParameter, GetStateSignalDescriptions("Switch 1 output", 4));
      // Output currents are scaled by 0.001, so a raw 12000 becomes 12.000; the AFI models attach
      // these signals without a factor.
      AttachSignal<OutputCurrentConductivityConcentrationSignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Channel cond/conc", 5, 0.001));
      AttachSignal<OutputCurrentTemperatureSignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Channel temperature", 6, 0.001));
      AttachSignal<TemperatureSignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Media temperature", 7, 0.01));
      AttachSignal<ConductivitySignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Conductivity", 8, 1000));
      // A factor of 1 passes the raw value through unchanged.
      AttachSignal<ConcentrationSignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Concentration", 9, 1));
      AttachSignal<ActualRangeSignal>().WithMultipleSources(temperatureUnitParameter, GetNumericSignalDescriptions("Actual range", 10, 1));
    }
    protected override void AttachCommands()
    {
      base.AttachCommands();
      // These commands get no delay, unlike the one second AfiCommandDelay on the AFI models.
      AttachCommand<CalibrateTemperatureCommand>();
      AttachCommand<CalibrateConductivityCommand>();
      AttachCommand<ResetAllOffsetsCommand>();
      AttachCommand<MeasureMediaPoint1Command>();
      AttachCommand<MeasureMediaPoint2Command>();
      AttachCommand<MeasureMediaPoint3Command>();
      AttachCommand<FinalizeCalibrateMediaCommand>();
    }
    /// <inheritdoc />
    protected override void AttachValidators()
    {
      // This override does not call base.AttachValidators and attaches the same IODD validator as
      // the AFI models.
      AttachValidator(new IoddValidator(1, 1, 0));
    }
  }
}
