using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Conductivity.Signals;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using System;
using System.Collections.Generic;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Conductivity
{

  /// <summary>
  /// Contains the base "model" for the Conductivity sensor (part of the MVC structure
  /// of this plugin). It is a bridge between the pure "data" retrieved from
  /// the physical device, the Ralrarex.FAS application (UI), and anything that DIRECTLY
  /// works with that raw data - so this is the layer where calculations for
  /// processing the pure device data should be made so that the UI (/FAS) is made
  /// completely ignorant of the underlying device specifics as possible.
  /// </summary>
  public abstract class AFIDeviceModelBase : ConductivityDeviceModelBase
  {
    /// <summary>
    /// Signal ids are built by appending the subindex to this prefix, so PdiId + 6 gives
    /// "PI_ProcessDataIn_SubIndex6".
    /// </summary>
    private const string PdiId = "PI_ProcessDataIn_SubIndex";
    /// <summary>
    /// Shared by every command attached below; the commands added by ConductivityDeviceModel1009
    /// are attached without it.
    /// </summary>
    private static readonly TimeSpan AfiCommandDelay = TimeSpan.FromSeconds(1);
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sensor"></param>
    /// <param name="variableSyncManager"></param>
    /// <param name="deviceCommandFactory"></param>
    /// <param name="builderContainer"></param>
    protected AFIDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {

    }

    /// <summary>
    /// Returns all differing model additions that are relevant to the AFI DP conductivity
    /// sensor.
    /// </summary>
    /// <returns>Model additions.</returns>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
      // Four concentration tables here, where the PAC model uses two.
      return new IDeviceModelAddition[]
      {
        new AFIxTemperatureCompensationAddition(),
        new AFIxOutputAddition(),
        new AFIxSwitchAddition(),
        new ConcentrationTableAddition(ConcentrationTableAddition.NumberOfTablesEnum.Four)
      };
    }

    /// <inheritdoc />
    protected override void AttachParameters()
    {
      base.AttachParameters();
      AttachParameter<TemperatureSourceParameter>();
    }

    /// <inheritdoc />
    protected override void AttachSignals()
    {
      base.AttachSignals();

      // Subindexes 1 to 9 are each used once, but attach order does not follow subindex order, so
      // check the number, not the position, when adding a signal.
      AttachSignal<TemperatureUnitSignal>().WithId(PdiId + 6);
      AttachSignal<AlarmStateSignal>().WithId(PdiId + 1).WithTitle("Active alarms");
      AttachSignal<Ssc1StateSignal>().WithId(PdiId + 2).WithTitle("Switch output");
      AttachSignal<OutputCurrentConductivityConcentrationSignal>().WithId(PdiId + 4).WithTitle("Channel cond/conc");
      AttachSignal<OutputCurrentTemperatureSignal>().WithId(PdiId + 3).WithTitle("Channel temperature");
      // Raw value is scaled by 0.01, so 2150 becomes 21.50.
      AttachSignal<TemperatureSignal>().WithFactor(0.01).WithId(PdiId + 5).WithTitle("Media temperature");
      // Raw value is scaled by 1000, so 0.25 becomes 250.
      AttachSignal<ConductivitySignal>().WithFactor(1000).WithId(PdiId + 7).WithTitle("Conductivity");
      AttachSignal<ConcentrationSignal>().WithId(PdiId + 8).WithTitle("Concentration");
      AttachSignal<ActualRangeSignal>().WithId(PdiId + 9).WithTitle("Actual range");
    }
    /// <summary>
    /// Base commands are attached first, and each command added here waits AfiCommandDelay of one
    /// second.
    /// </summary>
    protected override void AttachCommands()
    {
      base.AttachCommands();
      AttachCommand<CalibrateTemperatureCommand>().WithDelay(AfiCommandDelay);
      AttachCommand<CalibrateConductivityCommand>().WithDelay(AfiCommandDelay);
      AttachCommand<ResetAllOffsetsCommand>().WithDelay(AfiCommandDelay);
      AttachCommand<MeasureMediaPoint1Command>().WithDelay(AfiCommandDelay);
      AttachCommand<MeasureMediaPoint2Command>().WithDelay(AfiCommandDelay);
      AttachCommand<MeasureMediaPoint3Command>().WithDelay(AfiCommandDelay);
      AttachCommand<FinalizeCalibrateMediaCommand>().WithDelay(AfiCommandDelay);
    }
    /// <inheritdoc />
    protected override void AttachValidators()
    {
      // Unlike the other overrides, this one does not call base.AttachValidators, so this IODD
      // validator is the one attached here.
      AttachValidator(new IoddValidator(1, 1, 0));
    }
  }
}
