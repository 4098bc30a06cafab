/*
 * Builds the device model for Uxxx sensors other than UF300 by overriding the base class's attach
 * hooks for signals, commands, parameters, histogram parameter sets and validators. Each hook
 * registers items with generic Attach calls and then chains builder methods that set ids, units,
 * raw-to-state mappings, limits and dependent parameters. Some hooks refer to each other's
 * registrations. The three measurement signal descriptions are keyed to the three states that the
 * MDC source parameter declares. The commands name parameters as dependents, and those parameters
 * are attached in AttachParameters.
 */
using PerturbationDistanceParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.PerturbationDistanceParameter;
using ActualPowerSupplyVoltageParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.ActualPowerSupplyVoltageParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Uxxx.Bases;

/// <summary>
/// Abstract base shared by the non-UF300 Uxxx models; it adds no state of its own beyond one
/// scaling constant and defines the model purely through the overridden attach hooks.
/// </summary>
public abstract class UxxxExceptUF300DeviceModelBase : UxxxDeviceModelBase
{
    /// <summary>
    /// Scaling factor for the perturbation distance parameter, used both as its builder factor and
    /// to derive its upper limit: uint.MaxValue × 0.001 = 4294967295 × 0.001 = 4294967.295 (meters,
    /// the unit set on that parameter).
    /// </summary>
    private const double PerturbationDistanceScalingFactor = 0.001;

    /// <summary>
    /// Internal constructor that takes no sensor and passes the three collaborators straight to the
    /// base.
    /// </summary>
    internal UxxxExceptUF300DeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Constructor for derived models that have a sensor; all arguments are forwarded unchanged to
    /// the base.
    /// </summary>
    protected UxxxExceptUF300DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Registers the signals this model exposes; only the measurement signal and the find-me PDO
    /// signal get extra configuration.
    /// </summary>
    protected override void AttachSignals()
    {
        // The measurement signal switches description according to the current MdcSourceParameter
        // state; the three descriptions differ only in their state key and share the same id,
        // factor 1.0, millimeter unit and number format, so the displayed value has the same form
        // whichever source is selected.
        _ = AttachSignal<MeasurementValueSignal>()
            .WithMultipleSources(GetParameter<IMdcSourceParameter>(),
                [
                    new NumericSignalDescription(MdcSourceParameter.States.Primary, TitleSource.StateFlag, IdForPdiMeasurementSignal, 1.0, Unit.Millimeter, UxxxDeviceModelBase.MeasurementSignalNumberFormat, null, 100, 0),
                    new NumericSignalDescription(MdcSourceParameter.States.PrimarySecondary, TitleSource.StateFlag, IdForPdiMeasurementSignal, 1.0, Unit.Millimeter, UxxxDeviceModelBase.MeasurementSignalNumberFormat, null, 100, 0),
                    new NumericSignalDescription(MdcSourceParameter.States.Alternative1, TitleSource.StateFlag, IdForPdiMeasurementSignal, 1.0, Unit.Millimeter, UxxxDeviceModelBase.MeasurementSignalNumberFormat, null, 100, 0),
                ]);
        _ = AttachSignal<AlarmStateSignal>();
        _ = AttachSignal<Ssc1StateSignal>();
        _ = AttachSignal<Ssc2StateSignal>();
        _ = AttachSignal<Ssc4StateSignal>();
        // The find-me PDO signal is given an explicit id instead of whatever the builder would use
        // by default.
        _ = AttachSignal<FindMePdoSignal>()
            .WithId("PO_ProcessDataOut_SubIndex2");
        _ = AttachSignal<TransducerPdoSignal>();
    }

    /// <summary>
    /// Registers the commands; dependent parameters are listed so that each command is tied to the
    /// values it affects.
    /// </summary>
    protected override void AttachCommands()
    {
        // Static teach of set point 1 lists the set point 1 parameters of both SSC1 and SSC2 as
        // dependents.
        _ = AttachCommand<StaticTeachSetPoint1Command>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>();
        // Apply and cancel teach list the same two set points as static teach and also the teach
        // state parameter.
        _ = AttachCommand<ApplyTeachCommand>()
            .WithDependentParameter<TeachStateParameter>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>();
        _ = AttachCommand<CancelTeachCommand>()
            .WithDependentParameter<TeachStateParameter>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>();

        // These three reset commands are attached with no dependent parameters.
        _ = AttachCommand<FactoryResetCommand>();
        _ = AttachCommand<ConditionDataResetCommand>();
        _ = AttachCommand<MeasurementHistogramResetCommand>();

        // Each min/max reset lists only its resettable min and max parameters, not the lifetime
        // min/max ones attached in AttachParameters.
        _ = AttachCommand<PowerSupplyVoltageResetCommand>()
            .WithDependentParameter<PowerSupplyResettableMinVoltageParameter>()
            .WithDependentParameter<PowerSupplyResettableMaxVoltageParameter>();
        _ = AttachCommand<DeviceTemperatureResetCommand>()
            .WithDependentParameter<TemperatureResettableMinParameter>()
            .WithDependentParameter<TemperatureResettableMaxParameter>();
        _ = AttachCommand<OperationTimeResetCommand>()
            .WithDependentParameter<OperationTimeResettableParameter>();

        // Each SSC counter reset is paired one-to-one with the switch count parameter of the same
        // channel.
        _ = AttachCommand<Ssc1CounterResetCommand>()
            .WithDependentParameter<Ssc1SwitchCountParameter>();
        _ = AttachCommand<Ssc2CounterResetCommand>()
            .WithDependentParameter<Ssc2SwitchCountParameter>();
        _ = AttachCommand<Ssc4CounterResetCommand>()
            .WithDependentParameter<Ssc4SwitchCountParameter>();
    }

    /// <summary>
    /// Attaches the parameters; chained calls map raw device values to states or units, set limits
    /// and variable ids, and list parameters that depend on another one.
    /// </summary>
    protected override void AttachParameters()
    {
        _ = AttachParameter<Ssc1PolarityParameter>();
        _ = AttachParameter<Ssc1SwitchCountParameter>();
        _ = AttachParameter<Ssc1HysteresisAlignmentModeParameter>();
        _ = AttachParameter<Ssc1PulseDurationModeParameter>();
        _ = AttachParameter<Ssc1ReleaseDelayParameter>();
        _ = AttachParameter<Ssc1ResponseDelayParameter>();
        _ = AttachParameter<Ssc1PulseDurationParameter>();
        // SSC1 hysteresis width is expressed in micrometers.
        _ = AttachParameter<Ssc1HysteresisWidthParameter>()
            .WithUnit(Unit.Micrometer);

        _ = AttachParameter<Ssc2PolarityParameter>();
        _ = AttachParameter<Ssc2SwitchCountParameter>();
        _ = AttachParameter<Ssc2HysteresisAlignmentModeParameter>();
        _ = AttachParameter<Ssc2PulseDurationModeParameter>();
        _ = AttachParameter<Ssc2ReleaseDelayParameter>();
        _ = AttachParameter<Ssc2ResponseDelayParameter>();
        _ = AttachParameter<Ssc2PulseDurationParameter>();
        // SSC2 hysteresis width also gets an explicit sub-index of 11, which the SSC1 width does
        // not.
        _ = AttachParameter<Ssc2HysteresisWidthParameter>()
            .WithSubIndex(11)
            .WithUnit(Unit.Micrometer);

        _ = AttachParameter<Ssc4SwitchCountParameter>();
        _ = AttachParameter<Ssc4PulseDurationModeParameter>();
        _ = AttachParameter<Ssc4AutoResetModeParameter>();
        _ = AttachParameter<Ssc4PolarityParameter>();
        _ = AttachParameter<Ssc4SetPoint1Parameter>();
        _ = AttachParameter<Ssc4SetPoint2Parameter>();
        _ = AttachParameter<Ssc4ReleaseDelayParameter>();
        _ = AttachParameter<Ssc4ResponseDelayParameter>();
        _ = AttachParameter<Ssc4PulseDurationParameter>();
        // Maps raw switch mode values to states: 0 is normally open, 1 is timer and 2 is normally
        // closed.
        _ = AttachParameter<Ssc4SwitchModeParameter>()
            .WithState(new DeviceState(0, SscSwitchModeParameterBase.States.NormallyOpen))
            .WithState(new DeviceState(1, SscSwitchModeParameterBase.States.Timer))
            .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.NormallyClosed));
        // SSC4 source selection accepts only raw values 2 (primary MDC value) and 3 (secondary MDC
        // value).
        _ = AttachParameter<Ssc4SourceSelectionParameter>()
            .WithState(new DeviceState(2, Ssc4SourceSelectionParameter.States.PrimaryValueOfMdc))
            .WithState(new DeviceState(3, Ssc4SourceSelectionParameter.States.SecondaryValueOfMdc));

        _ = AttachParameter<MdcMinRangeParameter>();
        _ = AttachParameter<MdcMaxRangeParameter>();
        _ = AttachParameter<MdcScaleExponentParameter>();
        // The unit code's states are replaced by this list, which maps raw codes 1010 to 1014 and
        // 1997 to length units; the default 1997 corresponds to millimeter in this same list.
        _ = AttachParameter<MdcUnitCodeParameter>()
            .WithOverwritingStates(
                [
                    new DeviceState(1010, Unit.Centimeter),
                    new DeviceState(1011, Unit.Inch),
                    new DeviceState(1012, Unit.Decimetre),
                    new DeviceState(1013, Unit.Meter),
                    new DeviceState(1014, Unit.Kilometer),
                    new DeviceState(1997, Unit.Millimeter),
                ])
            .WithDefaultState(1997);
        // Raw values 2, 3 and 4 map to the Primary, PrimarySecondary and Alternative1 states,
        // which are the keys of the measurement signal descriptions in AttachSignals. The range,
        // unit code and scale exponent parameters are listed as dependents. SortStates comes last
        // so that it orders all three states after they have been added.
        _ = AttachParameter<MdcSourceParameter>()
            .WithState(new DeviceState(2, MdcSourceParameter.States.Primary))
            .WithState(new DeviceState(3, MdcSourceParameter.States.PrimarySecondary))
            .WithState(new DeviceState(4, MdcSourceParameter.States.Alternative1))
            .WithDependentParameter<MdcMinRangeParameter>()
            .WithDependentParameter<MdcMaxRangeParameter>()
            .WithDependentParameter<MdcUnitCodeParameter>()
            .WithDependentParameter<MdcScaleExponentParameter>()
            .SortStates();

        _ = AttachParameter<TeachStateParameter>();
        // Teach channel selection maps 0 to both switches, 1 to output channel 1 and 2 to output
        // channel 2.
        _ = AttachParameter<TeachChannelSelectionParameter>()
            .WithState(new DeviceState(0, TeachChannelSelectionParameter.States.Switch1And2))
            .WithState(new DeviceState(1, TeachChannelSelectionParameter.States.OutputChannel1))
            .WithState(new DeviceState(2, TeachChannelSelectionParameter.States.OutputChannel2));

        // Power supply voltage parameters: actual, resettable min/max (tied to the voltage reset
        // command) and lifetime min/max.
        _ = AttachParameter<ActualPowerSupplyVoltageParameter>();
        _ = AttachParameter<PowerSupplyResettableMinVoltageParameter>();
        _ = AttachParameter<PowerSupplyResettableMaxVoltageParameter>();
        _ = AttachParameter<PowerSupplyLifeTimeMinVoltageParameter>();
        _ = AttachParameter<PowerSupplyLifeTimeMaxVoltageParameter>();

        _ = AttachParameter<DeviceTemperatureParameter>();
        _ = AttachParameter<TemperatureResettableMinParameter>();
        _ = AttachParameter<TemperatureResettableMaxParameter>();
        _ = AttachParameter<TemperatureLifeTimeMinParameter>();
        _ = AttachParameter<TemperatureLifeTimeMaxParameter>();
        // The temperature unit defaults to raw state 1001 and lists all five temperature value
        // parameters as dependents.
        _ = AttachParameter<TemperatureUnitParameter>()
            .WithDefaultState(1001)
            .WithDependentParameter<DeviceTemperatureParameter>()
            .WithDependentParameter<TemperatureResettableMinParameter>()
            .WithDependentParameter<TemperatureResettableMaxParameter>()
            .WithDependentParameter<TemperatureLifeTimeMinParameter>()
            .WithDependentParameter<TemperatureLifeTimeMaxParameter>();

        _ = AttachParameter<OperationTimePowerUpParameter>();
        _ = AttachParameter<OperationTimeLifeTimeParameter>();
        _ = AttachParameter<OperationTimeResettableParameter>();
        // The operation time unit lists the three operation time parameters as dependents; no
        // default state is set here.
        _ = AttachParameter<OperationTimeUnitParameter>()
            .WithDependentParameter<OperationTimePowerUpParameter>()
            .WithDependentParameter<OperationTimeLifeTimeParameter>()
            .WithDependentParameter<OperationTimeResettableParameter>();

        // The digital input mode and the two digital output 1 parameters below all use the
        // variable id "V_OutputSettings".
        _ = AttachParameter<DigitalInputModeParameter>()
            .WithVariableId("V_OutputSettings");

        _ = AttachParameter<DigitalOutput1CircuitParameter>()
            .WithVariableId("V_OutputSettings");
        // Maps raw output source values 100, 200 and 400 to the Source, Ssc1 and Ssc4 states.
        _ = AttachParameter<DigitalOutput1SourceParameter>()
            .WithVariableId("V_OutputSettings")
            .WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.Source))
            .WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.Ssc1))
            .WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.Ssc4));

        // Perturbation distance in meters, scaled by the class factor. The minimum is 0 and the
        // maximum is the largest uint scaled by the same factor, 4294967.295.
        _ = AttachParameter<PerturbationDistanceParameter>()
            .WithUnit(Unit.Meter)
            .WithFactor(PerturbationDistanceScalingFactor)
            .WithMinLimit(0)
            .WithMaxLimit(uint.MaxValue * PerturbationDistanceScalingFactor);
        // Perturbation time in milliseconds is limited to 0…65535, the range of a ushort.
        _ = AttachParameter<PerturbationTimeParameter>()
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(0)
            .WithMaxLimit(ushort.MaxValue);

        // The average filter length uses the same millisecond unit and 0…65535 range as the
        // perturbation time.
        _ = AttachParameter<AverageFilterLengthParameter>()
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(0)
            .WithMaxLimit(ushort.MaxValue);

        _ = AttachParameter<GreenLedModeParameter>();
        _ = AttachParameter<YellowLedModeParameter>();

        _ = AttachParameter<BootCyclesLifeTimeParameter>();
        _ = AttachParameter<DeviceStateParameter>();

        // Start and end parameters for the two lifetime histogram ranges; they cover the same two
        // quantities as the histogram parameter sets attached in AttachHistogramParameterSets.
        _ = AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
        _ = AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();
        _ = AttachParameter<HistogramPowerSupplyLifeTimeRangeStartParameter>();
        _ = AttachParameter<HistogramPowerSupplyLifeTimeRangeEndParameter>();

        _ = AttachParameter<DataStorageLockParameter>();
    }

    /// <summary>
    /// Attaches the two lifetime histogram parameter sets, for device temperature and supply
    /// voltage.
    /// </summary>
    protected override void AttachHistogramParameterSets()
    {
        _ = AttachHistogramParameterSet<DeviceTemperatureLifetimeHistogramParameterSet>();
        _ = AttachHistogramParameterSet<PowerSupplyVoltageLifetimeHistogramParameterSet>();
    }

    protected override void AttachValidators()
    {
        // Attaches a single IoddValidator, created with the arguments 1, 0, 0.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
