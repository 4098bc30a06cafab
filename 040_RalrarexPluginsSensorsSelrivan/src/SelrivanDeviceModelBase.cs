/*
 * Defines an abstract device model that declares everything a Selrivan sensor exposes: one
 * measurement signal whose description follows the active MDC source state, an alarm signal, four
 * channel-state signals and two PDO signals, reset and teach commands, per-channel and device-wide
 * parameters, four histogram parameter sets and one validator. Each Attach override only declares
 * entries through fluent builders such as WithState, WithMinLimit and WithDependentParameter. The
 * class holds no state and does no I/O itself; the services given to the constructor go straight
 * to DeviceModelBase. The range and unit constants tie the signal converter, the set point limits
 * and DistanceParameter together. CreateHintTextCollectionsForTeachBox is a static helper that
 * supplies the teach box texts and stands apart from the rest of the model.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ssc1SwitchCountParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1SwitchCountParameter;
using Ssc2SwitchCountParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc.Ssc2SwitchCountParameter;
using Ssc3SwitchCountParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc.Ssc3SwitchCountParameter;
using Ssc4SwitchCountParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc.Ssc4SwitchCountParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

using BootCyclesLifeTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime.BootCyclesLifeTimeParameter;
using DeviceTemperatureParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.DeviceTemperatureParameter;
using HistogramFrequencyLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramFrequencyLifeTimeRangeEndParameter;
using HistogramFrequencyLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramFrequencyLifeTimeRangeStartParameter;
using HistogramTemperatureLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeEndParameter;
using HistogramTemperatureLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeStartParameter;
using InputScaleCorner1InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1InParameter;
using InputScaleCorner1OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1OutParameter;
using InputScaleCorner2InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2InParameter;
using InputScaleCorner2OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2OutParameter;
using OperationTimeLifeTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimeLifeTimeParameter;
using OperationTimePowerUpParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimePowerUpParameter;
using OperationTimeResettableParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimeResettableParameter;
using OperationTimeUnitParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimeUnitParameter;
using TemperatureLifeTimeMaxParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMaxParameter;
using TemperatureLifeTimeMinParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMinParameter;
namespace Ralrarex.Plugins.Sensors.Selrivan
{
    /// <summary>
    /// Shared device model for the Selrivan sensor family: live measurement signal, reset and teach
    /// commands, four switching channels, scaling, output, temperature, runtime and histogram
    /// parameters, and one validator.
    /// </summary>
    public abstract class SelrivanDeviceModelBase : DeviceModelBase
    {
        #region Constants

        /// <summary>
        /// The prefix of the plugin's help ids (as its installer names them).
        /// </summary>
        public const string HelpIdPrefix = "Selrivan.";

        /// <summary>
        /// Title shared by the millimetre measurement description for StateTeachingSp1 in
        /// AttachSignals and by DistanceParameter in AttachParameters, so changing it renames both
        /// places at once.
        /// </summary>
        public const string DistanceOutText = "Distance out (scaled)";

        /// <summary>
        /// FrequencyUnit is applied to the channel 3 set points; DistanceUnit to the channel 1 and
        /// 2 set points, the four input scale corners and DistanceParameter. MdcUnitCodeParameter
        /// maps its own device codes to these same two units.
        /// </summary>
        public const Unit FrequencyUnit = Unit.KiloHertz;
        public const Unit DistanceUnit = Unit.Millimeter;

        /// <summary>
        /// Inclusive limits given to WithMinLimit/WithMaxLimit for the channel 1 and 2 set points
        /// and for DistanceParameter. The StateTeachingSp1 converter in AttachSignals uses the same
        /// 32759 written as a literal, so a raw 32760 becomes NaN while 32759 passes through
        /// unchanged.
        /// </summary>
        public const long DistanceMinRangeValue = 0;
        public const long DistanceMaxRangeValue = 32_759; // [mm]

        /// <summary>
        /// Limits for the channel 3 set points, which are in kHz: a set point of 1250 lies inside
        /// the range given to the builder, 1251 lies outside it.
        /// </summary>
        public const long FrequencyMinRangeValue = 0;
        public const long FrequencyMaxRangeValue = 1_250; // [kHz]

        /// <summary>
        /// Limits for the channel 4 set points, which are counts and carry no unit; the lower bound
        /// is 1, so zero is outside the range.
        /// </summary>
        public const long SscCountMinRangeValue = 1;
        public const long SscCountMaxRangeValue = 2_147_483;

        #endregion

        /// <summary>
        /// Abstract, so only a concrete subclass can be created; all four services pass to
        /// DeviceModelBase unchanged and this constructor adds nothing.
        /// </summary>
        protected SelrivanDeviceModelBase(ISensor sensor,
                                      IVariableSyncManager variableSyncManager,
                                      IDeviceCommandFactory deviceCommandFactory,
                                      IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {

        }

        /// <summary>
        /// Registers the signals of the model. Only the measurement signal gets further
        /// configuration; every other signal is attached with whatever its type defines.
        /// </summary>
        protected override void AttachSignals()
        {
            // A single measurement signal with six descriptions, keyed by the state of the
            // parameter that GetParameter<IMdcSourceParameter>() returns, using the
            // MdcSourceParameter states that AttachParameters maps to device values 1 to 6. All
            // six read the same process data variable. Only the StateTeachingSp1 entry has a fixed
            // title and a converter: a raw 40000 becomes NaN, while 1200 stays 1200.
            // StateTeachingSp2 is the only description in kHz; the other five are in millimetres.
            AttachSignal<MeasurementValueSignal>()
                .WithMultipleSources(
                    GetParameter<IMdcSourceParameter>(),
                    new List<NumericSignalDescription>
                    {
                        new NumericSignalDescription(MdcSourceParameter.States.StateTeachingSp1, DistanceOutText, "PI_ProcessDataIn_SubIndex1", 1, Unit.Millimeter, NumberFormat.DynamicDecimalWithSiPrefixes, (double n) => n > 32759 ? double.NaN : n, 100, 0, 0, 0),
                        new NumericSignalDescription(MdcSourceParameter.States.StateTeachingSp2, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", 1, Unit.KiloHertz, NumberFormat.DynamicDecimalWithSiPrefixes, null, 100, 0),
                        new NumericSignalDescription(MdcSourceParameter.States.StateZero, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", 1, Unit.Millimeter, NumberFormat.DynamicDecimalWithSiPrefixes, null, 100, 0),
                        new NumericSignalDescription(MdcSourceParameter.States.StateThree, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", 1, Unit.Millimeter, NumberFormat.DynamicDecimalWithSiPrefixes, null, 100, 0),
                        new NumericSignalDescription(MdcSourceParameter.States.StateFour, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", 1, Unit.Millimeter, NumberFormat.DynamicDecimalWithSiPrefixes, null, 100, 0),
                        new NumericSignalDescription(MdcSourceParameter.States.StateFive, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", 1, Unit.Millimeter, NumberFormat.DynamicDecimalWithSiPrefixes, null, 100, 0)
                    },
                    null
                );

            // Alarm signal plus one state signal for each of the four switching channels that
            // AttachParameters configures.
            AttachSignal<AlarmStateSignal>();

            AttachSignal<Ssc1StateSignal>();

            AttachSignal<Ssc2StateSignal>();

            AttachSignal<Ssc3StateSignal>();

            AttachSignal<Ssc4StateSignal>();

            // Two process-data-output signals; like the state signals they take no extra
            // configuration here.
            AttachSignal<FindMePdoSignal>();

            AttachSignal<DisableOscillatorPdoSignal>();
        }

        /// <summary>
        /// Registers the reset and teach commands. Most of them bind to the V_LorsavoCommand
        /// variable id, and many name the parameters that belong to them through
        /// WithDependentParameter. The base implementation runs last, so anything it registers
        /// comes after the Selrivan commands.
        /// </summary>
        protected override void AttachCommands()
        {
            // Factory reset is the only reset here without the V_LorsavoCommand variable id. It
            // uses whatever variable the command itself defines.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings.FactoryResetCommand>();

            // Store-statistic and condition-data reset name no dependent parameters, only the
            // shared variable id.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc.StoreStatisticDataCommand>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.ConditionDataResetCommand>()
                .WithVariableId("V_LorsavoCommand");

            // Each condition-data reset names only resettable values: the voltage min/max here,
            // and the temperature min/max and resettable operation time below. The lifetime
            // min/max parameters are not tied to any command.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.PowerSupplyVoltageResetCommand>()
                .WithDependentParameter<PowerSupplyResettableMinVoltageParameter>()
                .WithDependentParameter<PowerSupplyResettableMaxVoltageParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.DeviceTemperatureResetCommand>()
                .WithDependentParameter<TemperatureResettableMinParameter>()
                .WithDependentParameter<TemperatureResettableMaxParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.OperationTimeResetCommand>()
                .WithDependentParameter<OperationTimeResettableParameter>()
                .WithVariableId("V_LorsavoCommand");

            // One counter reset per channel, each paired with that channel's own switch count; the
            // aliases at the top of the file resolve these names to the SSC.SscN.Misc types.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters.Ssc1CounterResetCommand>()
                .WithDependentParameter<Ssc1SwitchCountParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters.Ssc2CounterResetCommand>()
                .WithDependentParameter<Ssc2SwitchCountParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters.Ssc3CounterResetCommand>()
                .WithDependentParameter<Ssc3SwitchCountParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters.Ssc4CounterResetCommand>()
                .WithDependentParameter<Ssc4SwitchCountParameter>()
                .WithVariableId("V_LorsavoCommand");

            // Histogram resets exist only for distance and frequency, the two sets that
            // AttachHistogramParameterSets registers as resettable; the temperature and voltage
            // lifetime sets have no reset command here.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms.DistanceHistogramResetCommand>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms.FrequencyHistogramResetCommand>()
                .WithVariableId("V_LorsavoCommand");

            // The static teach commands touch set points of channels 1 to 3 only, since channel 4
            // set points are counts. Unlike the reset and corner teach commands, these take no
            // V_LorsavoCommand variable id.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1.StaticTeachSetPoint1Command>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>()
                .WithDependentParameter<Ssc3SetPoint1Parameter>();

            // Same pattern as set point 1: set point 2 of channels 1 to 3, with no variable id.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2.StaticTeachSetPoint2Command>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>()
                .WithDependentParameter<Ssc3SetPoint2Parameter>();

            // Both corner teach commands depend only on the corner teach status, not on the corner
            // in/out values. They also bind to V_LorsavoCommand, unlike the set point teach
            // commands.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner.TeachCorner1Command>()
                .WithDependentParameter<InputScaleCornerTeachStatusParameter>()
                .WithVariableId("V_LorsavoCommand");

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner.TeachCorner2Command>()
                .WithDependentParameter<InputScaleCornerTeachStatusParameter>()
                .WithVariableId("V_LorsavoCommand");

            // Dynamic teach runs as start, then stop, cancel or apply. Start names only the teach
            // state. The other three share one list: the teach state, both teach flags, and set
            // points 1 and 2 of channels 1 to 3, so channel 4 stays out of dynamic teach too.
            // Keeping the three commands consistent means editing that list in all three.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.DynamicTeachStartCommand>()
                .WithDependentParameter<TeachStateParameter>();

            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.DynamicTeachStopCommand>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachFlagSp1Parameter>()
                .WithDependentParameter<TeachFlagSp2Parameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>()
                .WithDependentParameter<Ssc3SetPoint1Parameter>()
                .WithDependentParameter<Ssc3SetPoint2Parameter>();

            // Same dependency list as DynamicTeachStopCommand.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.CancelTeachCommand>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachFlagSp1Parameter>()
                .WithDependentParameter<TeachFlagSp2Parameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>()
                .WithDependentParameter<Ssc3SetPoint1Parameter>()
                .WithDependentParameter<Ssc3SetPoint2Parameter>();

            // Same list again. TeachChannelSelectionParameter, which picks all channels or one of
            // channels 1 to 3, is not among the dependents of any teach command.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.ApplyTeachCommand>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachFlagSp1Parameter>()
                .WithDependentParameter<TeachFlagSp2Parameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>()
                .WithDependentParameter<Ssc3SetPoint1Parameter>()
                .WithDependentParameter<Ssc3SetPoint2Parameter>();

            // Base registrations are added after all the Selrivan-specific commands above.
            base.AttachCommands();
        }

        /// <summary>
        /// Registers parameters channel by channel from 1 to 4, then the MDC, teach, power,
        /// temperature, time, output, scaling and miscellaneous parameters, and finally the
        /// histogram ranges. Each DeviceState pairs a raw device value with a named state, so the
        /// numbers in WithState and WithDefaultState are device values, not list positions.
        /// </summary>
        protected override void AttachParameters()
        {
            // Channel 1 block. Channels 2 and 3 repeat it member for member, changing only the
            // hysteresis sub-index and, for channel 3, the set point range and unit.
            AttachParameter<Ssc1SwitchCountParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay.Ssc1ReleaseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay.Ssc1ResponseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration.Ssc1PulseDurationParameter>();

            // Channel 1 and 2 set points are distances from 0 to 32759 mm.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithMinLimit(DistanceMinRangeValue)
                .WithMaxLimit(DistanceMaxRangeValue)
                .WithUnit(DistanceUnit);

            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithMinLimit(DistanceMinRangeValue)
                .WithMaxLimit(DistanceMaxRangeValue)
                .WithUnit(DistanceUnit);

            // The channel 1 hysteresis width keeps its default sub-index; channels 2 and 3 set 11
            // and 21 explicitly.
            AttachParameter<Ssc1HysteresisWidthParameter>()
                .WithUnit(Unit.Percentage);

            // Channels 1 to 3 map switch-mode values 0 to 3 and each depends on
            // TeachModeParameter. Channel 4 maps only 0 to 2 and has no such dependency.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(0, SscSwitchModeParameterBase.States.Normal))
                .WithState(new DeviceState(1, SscSwitchModeParameterBase.States.NormallyOpen))
                .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.TeachNormallyOpen))
                .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.NormallyClosed))
                .WithDependentParameter<TeachModeParameter>();

            AttachParameter<Ssc1PolarityParameter>();

            // Only value 0 is mapped, to NoWidth, and only for channels 1 to 3.
            AttachParameter<Ssc1HysteresisAlignmentModeParameter>()
                .WithState(new DeviceState((long)0x000000, SscHysteresisAlignmentModeParameterBase.States.NoWidth));

            AttachParameter<Ssc1PulseDurationModeParameter>();

            AttachParameter<Ssc2SwitchCountParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay.Ssc2ReleaseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay.Ssc2ResponseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration.Ssc2PulseDurationParameter>();

            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithMinLimit(DistanceMinRangeValue)
                .WithMaxLimit(DistanceMaxRangeValue)
                .WithUnit(DistanceUnit);

            AttachParameter<Ssc2SetPoint2Parameter>()
                .WithMinLimit(DistanceMinRangeValue)
                .WithMaxLimit(DistanceMaxRangeValue)
                .WithUnit(DistanceUnit);

            // Identical to channel 1 except for WithSubIndex(11).
            AttachParameter<Ssc2HysteresisWidthParameter>()
                .WithSubIndex(11)
                .WithUnit(Unit.Percentage);

            AttachParameter<Ssc2SwitchModeParameter>()
                .WithState(new DeviceState(0, SscSwitchModeParameterBase.States.Normal))
                .WithState(new DeviceState(1, SscSwitchModeParameterBase.States.NormallyOpen))
                .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.TeachNormallyOpen))
                .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.NormallyClosed))
                .WithDependentParameter<TeachModeParameter>();

            AttachParameter<Ssc2PolarityParameter>();

            AttachParameter<Ssc2HysteresisAlignmentModeParameter>()
                .WithState(new DeviceState((long)0x000000, SscHysteresisAlignmentModeParameterBase.States.NoWidth));

            AttachParameter<Ssc2PulseDurationModeParameter>();

            AttachParameter<Ssc3SwitchCountParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ReleaseDelay.Ssc3ReleaseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ResponseDelay.Ssc3ResponseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.PulseDuration.Ssc3PulseDurationParameter>();

            // Channel 3 differs from channels 1 and 2 in its set points: these are frequencies
            // from 0 to 1250 kHz rather than distances.
            AttachParameter<Ssc3SetPoint1Parameter>()
                .WithMinLimit(FrequencyMinRangeValue)
                .WithMaxLimit(FrequencyMaxRangeValue)
                .WithUnit(FrequencyUnit);

            AttachParameter<Ssc3SetPoint2Parameter>()
                .WithMinLimit(FrequencyMinRangeValue)
                .WithMaxLimit(FrequencyMaxRangeValue)
                .WithUnit(FrequencyUnit);

            // Sub-index 21 for the channel 3 hysteresis width.
            AttachParameter<Ssc3HysteresisWidthParameter>()
                .WithSubIndex(21)
                .WithUnit(Unit.Percentage);

            AttachParameter<Ssc3SwitchModeParameter>()
                .WithState(new DeviceState(0, SscSwitchModeParameterBase.States.Normal))
                .WithState(new DeviceState(1, SscSwitchModeParameterBase.States.NormallyOpen))
                .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.TeachNormallyOpen))
                .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.NormallyClosed))
                .WithDependentParameter<TeachModeParameter>();

            AttachParameter<Ssc3PolarityParameter>();

            AttachParameter<Ssc3HysteresisAlignmentModeParameter>()
                .WithState(new DeviceState((long)0x000000, SscHysteresisAlignmentModeParameterBase.States.NoWidth));

            AttachParameter<Ssc3PulseDurationModeParameter>();

            // Channel 4 has no hysteresis width or alignment mode parameters. Its set points are
            // unitless counts, and Ssc4SourceSelectionParameter chooses its source.
            AttachParameter<Ssc4SwitchCountParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay.Ssc4ReleaseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay.Ssc4ResponseDelayParameter>();

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration.Ssc4PulseDurationParameter>();

            // Unlike channels 1 to 3, there is no NormallyClosed state (value 3).
            AttachParameter<Ssc4SwitchModeParameter>()
                .WithState(new DeviceState(0, SscSwitchModeParameterBase.States.Normal))
                .WithState(new DeviceState(1, SscSwitchModeParameterBase.States.NormallyOpen))
                .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.TeachNormallyOpen));

            AttachParameter<Ssc4PolarityParameter>();

            // Counts from 1 to 2,147,483 with no unit attached.
            AttachParameter<Ssc4SetPoint1Parameter>()
                .WithMinLimit(SscCountMinRangeValue)
                .WithMaxLimit(SscCountMaxRangeValue);

            AttachParameter<Ssc4SetPoint2Parameter>()
                .WithMinLimit(SscCountMinRangeValue)
                .WithMaxLimit(SscCountMaxRangeValue);

            // Source selection and auto reset mode share the variable V_SSC_SourceSettings. Only
            // source values 3 (Velocity) and 4 (Frequency) are mapped.
            AttachParameter<Ssc4SourceSelectionParameter>()
                .WithVariableId("V_SSC_SourceSettings")
                .WithState(new DeviceState(3, Ssc4SourceSelectionParameter.States.Velocity))
                .WithState(new DeviceState(4, Ssc4SourceSelectionParameter.States.Frequency));

            AttachParameter<Ssc4PulseDurationModeParameter>();

            AttachParameter<Ssc4AutoResetModeParameter>()
                .WithVariableId("V_SSC_SourceSettings");

            // Range, exponent and unit code of the MDC; MdcSourceParameter below names all four as
            // its dependents.
            AttachParameter<MdcMinRangeParameter>();

            AttachParameter<MdcMaxRangeParameter>();

            AttachParameter<MdcScaleExponentParameter>();

            // Maps exactly two device unit codes, one to kHz and one to mm, and defaults to the
            // kHz code.
            AttachParameter<MdcUnitCodeParameter>()
                .WithOverwritingStates(
                    new List<DeviceState>
                    {
                        new DeviceState((long)0x00000435, Unit.KiloHertz),
                        new DeviceState((long)0x000007CD, Unit.Millimeter)
                    })
                .WithDefaultState((long)0x00000435);

            // Source values 1 to 6 map to the states that key the measurement signal descriptions.
            // Default 1 selects StateTeachingSp1, the millimetre description titled
            // DistanceOutText. The range, unit code and exponent parameters are listed as
            // dependents of the source.
            AttachParameter<MdcSourceParameter>()
                .WithState(new DeviceState(1, MdcSourceParameter.States.StateTeachingSp1))
                .WithState(new DeviceState(2, MdcSourceParameter.States.StateTeachingSp2))
                .WithState(new DeviceState(3, MdcSourceParameter.States.StateZero))
                .WithState(new DeviceState(4, MdcSourceParameter.States.StateThree))
                .WithState(new DeviceState(5, MdcSourceParameter.States.StateFour))
                .WithState(new DeviceState(6, MdcSourceParameter.States.StateFive))
                .WithDefaultState(1)
                .WithDependentParameter<MdcMinRangeParameter>()
                .WithDependentParameter<MdcMaxRangeParameter>()
                .WithDependentParameter<MdcUnitCodeParameter>()
                .WithDependentParameter<MdcScaleExponentParameter>();

            // Teach mode is the parameter that the channel 1 to 3 switch modes and the teach
            // channel selection name as a dependency.
            AttachParameter<TeachModeParameter>();

            // Teach state and the two teach flags are dependents of the dynamic teach stop, cancel
            // and apply commands.
            AttachParameter<TeachStateParameter>();

            AttachParameter<TeachFlagSp1Parameter>();
            AttachParameter<TeachFlagSp2Parameter>();

            // Values 0 to 3 select all channels or one of channels 1 to 3. Channel 4 cannot be
            // chosen, which matches the teach commands.
            AttachParameter<TeachChannelSelectionParameter>()
                .WithVariableId("V_TISelect")
                .WithState(new DeviceState(0, TeachChannelSelectionParameter.States.AllChannels))
                .WithState(new DeviceState(1, TeachChannelSelectionParameter.States.Ssc1))
                .WithState(new DeviceState(2, TeachChannelSelectionParameter.States.Ssc2))
                .WithState(new DeviceState(3, TeachChannelSelectionParameter.States.Ssc3))
                .WithDependentParameter<TeachModeParameter>();

            // Only the resettable min/max voltages are tied to PowerSupplyVoltageResetCommand; the
            // actual and lifetime voltages are not tied to any command.
            AttachParameter<ActualPowerSupplyVoltageParameter>();

            AttachParameter<PowerSupplyResettableMinVoltageParameter>();

            AttachParameter<PowerSupplyResettableMaxVoltageParameter>();

            AttachParameter<PowerSupplyLifeTimeMinVoltageParameter>();

            AttachParameter<PowerSupplyLifeTimeMaxVoltageParameter>();

            // Only the resettable min/max temperatures are tied to DeviceTemperatureResetCommand.
            AttachParameter<DeviceTemperatureParameter>();

            AttachParameter<TemperatureResettableMinParameter>();

            AttachParameter<TemperatureResettableMaxParameter>();

            AttachParameter<TemperatureLifeTimeMinParameter>();

            AttachParameter<TemperatureLifeTimeMaxParameter>();

            // Default unit state 1001. All five temperature values are listed as dependents, so
            // the unit covers the current, resettable and lifetime readings alike.
            AttachParameter<TemperatureUnitParameter>()
                .WithDefaultState(1001)
                .WithDependentParameter<DeviceTemperatureParameter>()
                .WithDependentParameter<TemperatureResettableMinParameter>()
                .WithDependentParameter<TemperatureResettableMaxParameter>()
                .WithDependentParameter<TemperatureLifeTimeMinParameter>()
                .WithDependentParameter<TemperatureLifeTimeMaxParameter>();

            // Only the resettable operation time is tied to OperationTimeResetCommand; the unit
            // parameter below lists all three times as dependents.
            AttachParameter<OperationTimePowerUpParameter>();

            AttachParameter<OperationTimeLifeTimeParameter>();

            AttachParameter<OperationTimeResettableParameter>();

            AttachParameter<OperationTimeUnitParameter>()
                .WithDependentParameter<OperationTimePowerUpParameter>()
                .WithDependentParameter<OperationTimeLifeTimeParameter>()
                .WithDependentParameter<OperationTimeResettableParameter>();

            // Only value 2 is mapped for the output circuit, to NormallyClosed.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithState(new DeviceState(2, DigitalOutputCircuitParameterBase.States.NormallyClosed));

            // Source values step by 100: 0 selects the sensing output and 100 to 400 select
            // channels 1 to 4, so 300 routes channel 3 to output 1.
            AttachParameter<DigitalOutput1SourceParameter>()
                .WithState(new DeviceState(0, DigitalOutputSourceParameterBase.States.SensingOutput))
                .WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.Ssc1))
                .WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.Ssc2))
                .WithState(new DeviceState(300, DigitalOutputSourceParameterBase.States.Ssc3))
                .WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.Ssc4));

            // Dependent of both corner teach commands.
            AttachParameter<InputScaleCornerTeachStatusParameter>();

            // Measurement modes 0 to 4 are given through WithOverwritingStates, the same call
            // MdcUnitCodeParameter uses, rather than through chained WithState calls.
            AttachParameter<MeasurementModeParameter>()
                .WithOverwritingStates(
                    new List<DeviceState>
                    {
                        new DeviceState(0, MeasurementModeParameter.States.Auto),
                        new DeviceState(1, MeasurementModeParameter.States.MaterialPulse),
                        new DeviceState(2, MeasurementModeParameter.States.PulseCounting),
                        new DeviceState(3, MeasurementModeParameter.States.Average),
                        new DeviceState(4, MeasurementModeParameter.States.Fast)
                    }
                );

            // Scaling enable, followed by the four corner in/out values, all in millimetres.
            AttachParameter<InputScaleEnableParameter>();

            AttachParameter<InputScaleCorner1InParameter>()
                .WithUnit(DistanceUnit);

            AttachParameter<InputScaleCorner2InParameter>()
                .WithUnit(DistanceUnit);

            AttachParameter<InputScaleCorner1OutParameter>()
                .WithUnit(DistanceUnit);

            AttachParameter<InputScaleCorner2OutParameter>()
                .WithUnit(DistanceUnit);

            // Corner teach by pin is value 1 and by software command is value 2; there is no
            // mapping for 0.
            AttachParameter<InputScaleCornerTeachModeParameter>()
                .WithState(new DeviceState(1, InputScaleCornerTeachModeParameter.States.TeachByPin))
                .WithState(new DeviceState(2, InputScaleCornerTeachModeParameter.States.TeachBySoftwareCommand));

            // Frequency, amplitude and offset are attached with no further builder configuration.
            AttachParameter<FrequencyParameter>();

            AttachParameter<AmplitudeParameter>();

            AttachParameter<AmplitudeOffsetParameter>();

            AttachParameter<DataStorageLockParameter>();

            AttachParameter<DeviceStateParameter>();

            // Reuses DistanceOutText as the title and the same 0 to 32759 mm limits as the channel
            // 1 and 2 set points.
            AttachParameter<DistanceParameter>()
                .WithTitle(DistanceOutText)
                .WithMinLimit(DistanceMinRangeValue)
                .WithMaxLimit(DistanceMaxRangeValue)
                .WithUnit(DistanceUnit);

            // Boot cycle count bound to an explicit variable id.
            AttachParameter<BootCyclesLifeTimeParameter>()
                .WithVariableId("V_Bootcyles");

            // Start/end range pairs for the four histograms registered in
            // AttachHistogramParameterSets: temperature, voltage, distance (as float variants) and
            // frequency.
            AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
            AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();

            AttachParameter<HistogramVoltageLifeTimeRangeStartParameter>();
            AttachParameter<HistogramVoltageLifeTimeRangeEndParameter>();

            AttachParameter<HistogramDistanceRangeStartFloatParameter>();
            AttachParameter<HistogramDistanceRangeEndFloatParameter>();

            AttachParameter<HistogramFrequencyLifeTimeRangeStartParameter>();
            AttachParameter<HistogramFrequencyLifeTimeRangeEndParameter>();
        }

        /// <summary>
        /// Two lifetime sets (temperature, voltage) and two resettable sets (distance, frequency);
        /// only the two resettable sets have reset commands in AttachCommands.
        /// </summary>
        protected override void AttachHistogramParameterSets()
        {
            AttachHistogramParameterSet<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.DeviceTemperatureLifetimeHistogramParameterSet>();

            AttachHistogramParameterSet<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.PowerSupplyVoltageLifetimeHistogramParameterSet>();

            AttachHistogramParameterSet<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.DistanceResettableHistogramParameterSet>();

            AttachHistogramParameterSet<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.FrequencyResettableHistogramParameterSet>();
        }

        /// <summary>
        /// Attaches a single IoddValidator, constructed with the three arguments as given.
        /// </summary>
        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 0, 0));
        }

        /// <summary>
        /// Static and independent of any model instance. Each call builds a new HintTextCollections
        /// with only DynamicTeachHintTextCollection set, so the other properties keep whatever the
        /// type sets them to.
        /// </summary>
        public static HintTextCollections CreateHintTextCollectionsForTeachBox()
        {
            var dynamicHintTextCollection = new DynamicTeachHintTextCollection();

            // Text for the StartTeach state for every channel type. For a 1-point teach with
            // minimum 100 and maximum 300, the text gives SP 1 = (100 + 300) / 2 = 200; for a
            // 2-point or window teach it gives SP 1 = 100 and SP 2 = 300.
            dynamicHintTextCollection.SetHintTextFor(
                "Press \"Start teach\" to start the data acquisition.\n\v" +
                "The switch point(s) (SP 1/SP 2) will be defined based on the evaluated minimum and maximum value:\n\v" +
                "«SP 1 = (min. value + max. value) / 2» for 1-Point teach or\n«SP 1 = min. value» and «SP 2 = max. value» for 2-Point/Window teach.",
                TeachStates.StartTeach,
                SscType.Irrelevant
            );

            // Text for the StopTeach state, also for every channel type. No text is set here for
            // cancel or apply.
            dynamicHintTextCollection.SetHintTextFor(
                "Run the process or move the object in front of the sensor.\n\v" +
                "Press \"Stop teach\" to stop the data acquisition.",
                TeachStates.StopTeach,
                SscType.Irrelevant
            );

            // Wraps the dynamic collection in a fresh container object returned to the caller.
            return new HintTextCollections
            {
                DynamicTeachHintTextCollection = dynamicHintTextCollection
            };
        }
    }
}
