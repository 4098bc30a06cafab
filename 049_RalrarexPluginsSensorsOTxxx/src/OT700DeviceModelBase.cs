/*
 * Declares the device model for this sensor family: the process-data signals, commands, parameters
 * with their variable ids, sub-indices, limits and raw-to-state maps, the histogram parameter sets
 * and a validator, each supplied through an override of a base-class Attach hook. Most signals
 * carry one description per MDC source state, so the variable they read follows the current
 * MdcSourceParameter selection. Initialize runs the base first and then, only when
 * SscXSetPoint2Addition is present, pushes equal SSC1 and SSC2 set point pairs apart and
 * subscribes to the factory reset command's variable. That handler repeats the adjustment two
 * seconds after every change of the variable. Dispose removes the subscription under the same
 * addition check, so subscribing and unsubscribing stay paired.
 */
using System.Collections.Generic;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Commands;
using Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using StateSignalDescription = Ralrarex.Common.SensorPlugin.DeviceLayer.StateSignalDescription;
using BootCyclesLifeTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime.BootCyclesLifeTimeParameter;
using DeviceTemperatureParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.DeviceTemperatureParameter;
using HistogramTemperatureLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeEndParameter;
using HistogramTemperatureLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeStartParameter;
using OperationTimeLifeTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimeLifeTimeParameter;
using OperationTimePowerUpParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimePowerUpParameter;
using OperationTimeResettableParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation.OperationTimeResettableParameter;
using PerturbationTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.PerturbationTimeParameter;
using Ssc1TeachPointOffsetParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Ssc1TeachPointOffsetParameter;
using Ssc2TeachPointOffsetParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Ssc2TeachPointOffsetParameter;
using TemperatureLifeTimeMaxParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMaxParameter;
using TemperatureLifeTimeMinParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMinParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    /// <summary>
    /// Abstract; derived models get the whole signal, command and parameter layout below and add
    /// only what differs. The constructor stores nothing of its own, so the class keeps no state
    /// beyond the logger and the event subscription made during Initialize.
    /// </summary>
    public abstract class OT700DeviceModelBase : OTxxxDeviceModelBase
    {
        #region Fields

        /// <summary>
        /// Raw device values for the SSC switch modes. SSC1 and SSC2 register only Disabled (0) and
        /// SinglePoint (1), while SSC4 also maps Window (2).
        /// </summary>
        private const int DisabledSscSwitchModeState = 0;
        private const int SinglePointSscSwitchModeState = 1;
        private const int WindowSscSwitchModeState = 2;

        /// <summary>
        /// Shared limits for every SSC release delay, response delay and pulse duration parameter,
        /// which all get a millisecond unit, so the accepted range is 0 to 60000 ms, i.e. up to 60
        /// s.
        /// </summary>
        private const long SscTimeParameterMinimum = 0L;
        private const long SscTimeParameterMaximum = 60000L;

        /// <summary>
        /// Used only by the reset handler. It is async void, so an exception there cannot reach
        /// whoever raised the event and would otherwise be lost.
        /// </summary>
        private readonly ILogger _logger = Logger<OT700DeviceModelBase>.Create();

        #endregion

        #region Constructors

        /// <summary>
        /// Passes every dependency straight to the base model; nothing is attached here, since the
        /// Attach overrides below do that.
        /// </summary>
        protected OT700DeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(
                sensor,
                variableSyncManager,
                deviceCommandFactory,
                builderContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Mirrors CompensateOtSwitchModeSpecial, which subscribes only when the addition exists.
        /// The same check decides whether to unsubscribe, and it runs before base.Dispose tears
        /// down the rest of the model.
        /// </summary>
        public override void Dispose()
        {
            //Detach the reactions from the reset command related to the OTxxx-special setpoint-handling.
            if (HasAddition<SscXSetPoint2Addition>())
            {
                // Removes the same method group that was added, so the delegate matches the
                // subscribed one and the handler stops firing after disposal.
                GetCommand<FactoryResetCommand>().Variable.ValueChanged -= Variable_ValueChanged;
            }

            base.Dispose();
        }

        /// <summary>
        /// Order matters here: the base initializes first, and only then does the compensation read
        /// set point parameters and the factory reset command through GetParameter and GetCommand.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Called once per Initialize. A second call would subscribe the reset handler a second
            // time, while Dispose removes it only once.
            CompensateOtSwitchModeSpecial();
        }

        /// <summary>
        /// Each signal gets one description per MdcSourceParameter state (Distance, QualityValue,
        /// Ssc1, Ssc2, Ssc4). Which process-data variable is used depends on the source selected.
        /// Input signals use PI_ variables, with the sub-index naming the field; the two output
        /// signals also get a second list of SET_PO_ variables.
        /// </summary>
        protected override void AttachSignals()
        {
            // Sub-index 1 carries the numeric value, factor 1.0, one decimal. Only the Distance
            // description has a converter: it returns NaN when the value exceeds SSC1 set point
            // 1's limiter maximum, read on each call. With a maximum of 3000, 3000.5 becomes NaN
            // and 3000 passes, because the test is strictly greater. Quality is in percent and the
            // counters have no unit.
            AttachSignal<MeasurementValueSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new NumericSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.StateFlag,
                        "PI_ProcessDataInDistance_SubIndex1",
                        1.0,
                        Unit.Millimeter,
                        NumberFormat.OneDecimal,
                        value =>
                            value > GetParameter<ISsc1SetPoint1Parameter>().Limiter.Max
                                ? double.NaN
                                : value),
                    new NumericSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.StateFlag,
                        "PI_ProcessDataInQuality_SubIndex1",
                        1.0,
                        Unit.Percentage,
                        NumberFormat.OneDecimal),
                    new NumericSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.StateFlag,
                        "PI_ProcessDataInCounterSSC1_SubIndex1",
                        1.0,
                        Unit.None,
                        NumberFormat.OneDecimal),
                    new NumericSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.StateFlag,
                        "PI_ProcessDataInCounterSSC2_SubIndex1",
                        1.0,
                        Unit.None,
                        NumberFormat.OneDecimal),
                    new NumericSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.StateFlag,
                        "PI_ProcessDataInCounterSSC4_SubIndex1",
                        1.0,
                        Unit.None,
                        NumberFormat.OneDecimal)
                });
            // Sub-index 3 of whichever input variable the MDC source selects holds the SSC1 state,
            // with titles taken from the descriptor rather than the state flag.
            AttachSignal<Ssc1StateSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInDistance_SubIndex3"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInQuality_SubIndex3"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC1_SubIndex3"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC2_SubIndex3"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC4_SubIndex3")
                });
            // Same layout at sub-index 4 for the SSC2 state.
            AttachSignal<Ssc2StateSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInDistance_SubIndex4"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInQuality_SubIndex4"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC1_SubIndex4"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC2_SubIndex4"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC4_SubIndex4")
                });
            // Same layout at sub-index 5 for the quality bit.
            AttachSignal<QualityBitStateSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInDistance_SubIndex5"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInQuality_SubIndex5"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC1_SubIndex5"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC2_SubIndex5"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC4_SubIndex5")
                });
            // Same layout at sub-index 6 for the alarm state.
            AttachSignal<AlarmStateSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInDistance_SubIndex6"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInQuality_SubIndex6"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC1_SubIndex6"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC2_SubIndex6"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC4_SubIndex6")
                });
            // The SSC4 state comes last at sub-index 7, after the alarm, not next to the SSC1 and
            // SSC2 states at 3 and 4.
            AttachSignal<Ssc4StateSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInDistance_SubIndex7"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInQuality_SubIndex7"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC1_SubIndex7"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC2_SubIndex7"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PI_ProcessDataInCounterSSC4_SubIndex7")
                });
            // An output signal. The first list names PO_ variables at sub-index 1 and the second
            // names SET_PO_ variables at the same sub-index, again one entry per MDC source, so
            // both lists must keep the same five states.
            AttachSignal<LaserStatePdoSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutDistance_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutQuality_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC1_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC2_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC4_SubIndex1")
                }, new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutDistance_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutQuality_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC1_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC2_SubIndex1"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC4_SubIndex1")
                });
            // Same two-list layout at sub-index 2 of the output variables.
            AttachSignal<FindMePdoSignal>().WithMultipleSources(GetParameter<MdcSourceParameter>(),
                new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutDistance_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutQuality_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC1_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC2_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "PO_ProcessDataOutCounterSSC4_SubIndex2")
                }, new List<IDeviceSignalDescription>
                {
                    new StateSignalDescription(MdcSourceParameter.States.Distance,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutDistance_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.QualityValue,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutQuality_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc1,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC1_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc2,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC2_SubIndex2"),
                    new StateSignalDescription(MdcSourceParameter.States.Ssc4,
                        TitleSource.Descriptor,
                        "SET_PO_ProcessDataOutCounterSSC4_SubIndex2")
                });
        }

        /// <summary>
        /// Counter resets link each to its own switch count, the teach commands that produce a set
        /// point link both SSC1 and SSC2 set point 1, and the three profile commands link the
        /// active profile state.
        /// </summary>
        protected override void AttachCommands()
        {
            // Needs to stay attached: CompensateOtSwitchModeSpecial and Dispose fetch this command
            // through GetCommand to hook and unhook its variable's ValueChanged.
            AttachCommand<FactoryResetCommand>();
            AttachCommand<ActivateAlignmentAssistanceCommand>();
            AttachCommand<Ssc1CounterResetCommand>().WithDependentParameter<Ssc1SwitchCountParameter>();
            AttachCommand<Ssc2CounterResetCommand>().WithDependentParameter<Ssc2SwitchCountParameter>();
            AttachCommand<Ssc4CounterResetCommand>().WithDependentParameter<Ssc4SwitchCountParameter>();
            // Static teach, apply teach and dynamic teach stop link the same two set point
            // parameters; dynamic teach start and cancel link none.
            AttachCommand<StaticTeachSetPoint1Command>().WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>();
            AttachCommand<ApplyTeachCommand>().WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>();
            AttachCommand<CancelTeachCommand>();
            AttachCommand<DynamicTeachSp1StartCommand>();
            AttachCommand<DynamicTeachSp1StopCommand>().WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>();
            AttachCommand<StandardProfileCommand>().WithDependentParameter<ActiveProfileStateParameter>();
            AttachCommand<FastProfileCommand>().WithDependentParameter<ActiveProfileStateParameter>();
            AttachCommand<LongRangeProfileCommand>().WithDependentParameter<ActiveProfileStateParameter>();
            AttachCommand<ConditionDataResetCommand>();
            // Written with full namespaces so these two resolve to the ConditionData reset
            // commands whatever other imported namespaces hold.
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.DeviceTemperatureResetCommand>();
            AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData.PowerSupplyVoltageResetCommand>();
            AttachCommand<OperationTimeResetCommand>();
            AttachCommand<DistanceHistogramResetCommand>();
        }

        /// <summary>
        /// AttachSignals reads MdcSourceParameter and ISsc1SetPoint1Parameter through GetParameter,
        /// and the compensation reads the SSC1 and SSC2 set points, so those definitions must stay
        /// in this list.
        /// </summary>
        protected override void AttachParameters()
        {
            DefineMeasurementParameters();
            DefineMdcParameters();
            DefineSsc1Configuration();
            DefineSsc2Configuration();
            DefineSsc4Configuration();
            DefineTeachConfiguration();
            DefineSignalProcessingParameters();
            DefineDigitalOutput1Parameters();
            DefineLocalUserInterfaceParameters();
            DefineQualityParameters();
            DefineDeviceAccessLockParameter();
            DefineDiagnosisParameter();
        }

        /// <summary>
        /// Each set pairs with items elsewhere: the distance histogram has a reset command and the
        /// distance range parameters, while temperature and voltage have lifetime range parameters
        /// in the diagnosis block.
        /// </summary>
        protected override void AttachHistogramParameterSets()
        {
            AttachHistogramParameterSet<DistanceResettableHistogramParameterSet>();
            AttachHistogramParameterSet<DeviceTemperatureLifetimeHistogramParameterSet>();
            AttachHistogramParameterSet<PowerSupplyVoltageLifetimeHistogramParameterSet>();
        }

        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 2, 0));
        }

        private void DefineDeviceAccessLockParameter()
        {
            // Sub-index 3 of the lock parameter, given a title of its own instead of the default.
            AttachParameter<ParameterWriteAccessLockParameter>().WithSubIndex(3).WithTitle("Local parametrization lock");
        }

        private void DefineMeasurementParameters()
        {
            // Distance is read from sub-index 1 of the measurement values variable in millimetres,
            // the same unit the distance signal uses.
            AttachParameter<DistanceParameter>().WithVariableId("V_MeasurementValues").WithSubIndex(1)
                .WithUnit(Unit.Millimeter);

            AttachParameter<CounterValueParameter>();
            // These three switch counts are the dependents of the three counter reset commands,
            // one each.
            AttachParameter<Ssc1SwitchCountParameter>();
            AttachParameter<Ssc2SwitchCountParameter>();
            AttachParameter<Ssc4SwitchCountParameter>();
        }

        private void DefineMdcParameters()
        {
            // Raw 0 to 4 map to the five source states that every multi-source signal description
            // list covers, so each selection has a description. For example, raw 2 selects Ssc1
            // and signals switch to the PI_ProcessDataInCounterSSC1 variables. The range, unit
            // code and scale exponent are linked as dependents of the selection.
            AttachParameter<MdcSourceParameter>().WithVariableId("V_MDCSelection")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, MdcSourceParameter.States.Distance),
                    new DeviceState(1, MdcSourceParameter.States.QualityValue),
                    new DeviceState(2, MdcSourceParameter.States.Ssc1),
                    new DeviceState(3, MdcSourceParameter.States.Ssc2),
                    new DeviceState(4, MdcSourceParameter.States.Ssc4)
                })
                .WithDependentParameter<MdcMinRangeParameter>()
                .WithDependentParameter<MdcMaxRangeParameter>()
                .WithDependentParameter<MdcUnitCodeParameter>()
                .WithDependentParameter<MdcScaleExponentParameter>();
            AttachParameter<MdcMinRangeParameter>();
            AttachParameter<MdcMaxRangeParameter>();
            // Only three raw unit codes get a state here: 1010 to Meter, 1342 to Percentage and
            // 1997 to None.
            AttachParameter<MdcUnitCodeParameter>().WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(1010, Unit.Meter),
                new DeviceState(1342, Unit.Percentage),
                new DeviceState(1997, Unit.None)
            });
            AttachParameter<MdcScaleExponentParameter>();
        }

        private void DefineDiagnosisParameter()
        {
            // Diagnostic readings: device state, supply voltage (current, resettable and lifetime
            // min/max), temperatures, operation times, boot cycles and histogram ranges.
            AttachParameter<DeviceStateParameter>();
            AttachParameter<ActualPowerSupplyVoltageParameter>();
            AttachParameter<PowerSupplyResettableMinVoltageParameter>();
            AttachParameter<PowerSupplyResettableMaxVoltageParameter>();
            AttachParameter<PowerSupplyLifeTimeMinVoltageParameter>();
            AttachParameter<PowerSupplyLifeTimeMaxVoltageParameter>();
            AttachParameter<DeviceTemperatureParameter>();
            AttachParameter<TemperatureResettableMinParameter>();
            AttachParameter<TemperatureResettableMaxParameter>();
            AttachParameter<TemperatureLifeTimeMinParameter>();
            AttachParameter<TemperatureLifeTimeMaxParameter>();
            // The unit selection lists the current temperature and all four min/max temperatures
            // as dependents, so it is tied to every temperature reading above it.
            AttachParameter<TemperatureUnitParameter>()
                .WithDependentParameter<DeviceTemperatureParameter>()
                .WithDependentParameter<TemperatureResettableMinParameter>()
                .WithDependentParameter<TemperatureResettableMaxParameter>()
                .WithDependentParameter<TemperatureLifeTimeMinParameter>()
                .WithDependentParameter<TemperatureLifeTimeMaxParameter>();
            // Three operation time counters (since power-up, lifetime, resettable); only the
            // resettable one has a matching OperationTimeResetCommand.
            AttachParameter<OperationTimePowerUpParameter>();
            AttachParameter<OperationTimeLifeTimeParameter>();
            AttachParameter<OperationTimeResettableParameter>();
            AttachParameter<BootCyclesLifeTimeParameter>();
            // Start/end pairs for the temperature, voltage and distance histogram ranges, one pair
            // per attached histogram parameter set.
            AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
            AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();
            AttachParameter<HistogramVoltageLifeTimeRangeStartParameter>();
            AttachParameter<HistogramVoltageLifeTimeRangeEndParameter>();
            AttachParameter<HistogramDistanceRangeStartFloatParameter>();
            AttachParameter<HistogramDistanceRangeEndFloatParameter>();
        }

        /// <summary>
        /// Does nothing without SscXSetPoint2Addition, and Dispose then also skips unsubscribing.
        /// With it, equal set points are separated once at start-up, and the handler is then hooked
        /// so the check runs again after a factory reset.
        /// </summary>
        private void CompensateOtSwitchModeSpecial()
        {
            //Since OT and OTM using the same device-model this OT-500-special behavior is required
            if (HasAddition<SscXSetPoint2Addition>() == false)
            {
                return;
            }

            //Since there are two counter commands this check needs to be inside the OT-Code
            AdjustSetPointsIfTheyAreEqual();

            // Hooked after the first adjustment, so any value change of the reset command's
            // variable starts one delayed re-check.
            GetCommand<FactoryResetCommand>().Variable.ValueChanged += Variable_ValueChanged;
        }

        /// <summary>
        /// Checks SSC1 and SSC2 separately; the SSC4 set points are not compared. When a pair
        /// matches within 1e-3, set point 2 moves by 1.0 scaled unit: down if it sits at its
        /// limiter maximum, otherwise up. With SP1 = SP2 = 500, SP2 becomes 501; with both at a
        /// maximum of 3000, SP2 becomes 2999. Set point 1 is never written.
        /// </summary>
        private void AdjustSetPointsIfTheyAreEqual()
        {
            var setPoint1 = GetParameter<Ssc1SetPoint1Parameter>();
            var setPoint2 = GetParameter<Ssc1SetPoint2Parameter>();

            // Both are refreshed before being compared, which matters after a reset when cached
            // values may be outdated.
            setPoint1.ForceUpdate();
            setPoint2.ForceUpdate();

            // The float literal is widened to double for the comparison. Values 500.0 and 500.0004
            // count as equal, while 500.0 and 500.01 do not.
            if (System.Math.Abs(setPoint1.ScaledValue - setPoint2.ScaledValue) < 1e-3f)
            {
                //The beauty of decimal and floating point numbers
                setPoint2.ScaledValue =
                    System.Math.Abs(setPoint2.ScaledValue - setPoint2.Limiter.Max) < 1e-3f
                        ? setPoint2.ScaledValue - 1.0
                        : setPoint2.ScaledValue + 1.0;
            }

            // Same handling for SSC2, independent of the result for SSC1.
            var setPoint1Ssc2 = GetParameter<Ssc2SetPoint1Parameter>();
            var setPoint2Ssc2 = GetParameter<Ssc2SetPoint2Parameter>();

            setPoint1Ssc2.ForceUpdate();
            setPoint2Ssc2.ForceUpdate();

            if (System.Math.Abs(setPoint1Ssc2.ScaledValue - setPoint2Ssc2.ScaledValue) < 1e-3f)
            {
                //The beauty of decimal and floating point numbers
                setPoint2Ssc2.ScaledValue =
                    System.Math.Abs(setPoint2Ssc2.ScaledValue - setPoint2Ssc2.Limiter.Max) < 1e-3f
                        ? setPoint2Ssc2.ScaledValue - 1.0
                        : setPoint2Ssc2.ScaledValue + 1.0;
            }
        }

        /// <summary>
        /// Fires on every change of the reset command's variable. Each change waits two seconds on
        /// its own, so two changes close together run the adjustment twice, one after the other.
        /// Because the method is async void, the try/catch is the only place its exceptions are
        /// observed.
        /// </summary>
        private async void Variable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // waiting for all blocks to be read again
            try
            {
                // A fixed 2000 ms wait; the adjustment then runs on whatever values ForceUpdate
                // returns at that moment.
                await System.Threading.Tasks.Task.Delay(2000);

                AdjustSetPointsIfTheyAreEqual();
            }
            catch (System.Exception exception)
            {
                _logger.Error(exception, "Exception during OTxxx setpoint handling after reset");
            }
        }

        /// <summary>
        /// Value and threshold share the range 0 to 3000 in percent. Only the value gets an update
        /// interval, 1000 ms; the threshold has none here.
        /// </summary>
        private void DefineQualityParameters()
        {
            // Own parameter to avoid breaking other users of ValueLongParameter.
            AttachParameter<QualityValueLongParameter>()
                .WithMinLimit(0)
                .WithMaxLimit(3000.0)
                .WithUnit(Unit.Percentage)
                .WithUpdateIntervalMs(1000);
            AttachParameter<QualityBitThresholdLongParameter>()
                .WithMinLimit(0)
                .WithMaxLimit(3000.0)
                .WithUnit(Unit.Percentage);
        }

        /// <summary>
        /// The set point lives in the SSC01 param variable and polarity, switch mode and hysteresis
        /// in the SSC01 config variable at sub-indices 1, 2 and 3. The delay and pulse variables
        /// are shared by all SSCs: SSC1 uses sub-index 2 (3 for pulse mode), SSC2 uses 12/13 and
        /// SSC4 uses 32/33.
        /// </summary>
        private void DefineSsc1Configuration()
        {
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSP_SSC01_Param")
                .WithUnit(Unit.Millimeter)
                .WithSubIndex(1);
            AttachParameter<Ssc1PolarityParameter>().WithVariableId("V_SSP_SSC01_Config").WithSubIndex(1);
            // SinglePoint (1) is registered before Disabled (0), then SortStates is applied; any
            // other raw mode has no state here.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithVariableId("V_SSP_SSC01_Config")
                .WithSubIndex(2)
                .WithState(new DeviceState(SinglePointSscSwitchModeState, Ssc1SwitchModeParameter.States.SinglePoint))
                .WithState(new DeviceState(DisabledSscSwitchModeState, Ssc1SwitchModeParameter.States.Disabled))
                .SortStates();
            AttachParameter<Ssc1HysteresisWidthParameter>().WithVariableId("V_SSP_SSC01_Config").WithSubIndex(3);
            // Release delay, response delay and pulse duration all take the shared 0 to 60000 ms
            // limits.
            AttachParameter<Ssc1ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay").WithSubIndex(2)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc1ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay").WithSubIndex(2)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc1PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(2)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            // The pulse duration mode sits at the next sub-index of the same variable as the pulse
            // duration.
            AttachParameter<Ssc1PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(3);
        }

        /// <summary>
        /// Same layout as SSC1 in the SSC02 variables, with shared delay and pulse sub-indices
        /// offset by 10 (12 and 13).
        /// </summary>
        private void DefineSsc2Configuration()
        {
            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithVariableId("V_SSP_SSC02_Param")
                .WithUnit(Unit.Millimeter)
                .WithSubIndex(1);
            AttachParameter<Ssc2PolarityParameter>().WithVariableId("V_SSP_SSC02_Config").WithSubIndex(1);
            // As for SSC1, only Disabled and SinglePoint are mapped, so a raw Window value has no
            // state for SSC2.
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithVariableId("V_SSP_SSC02_Config")
                .WithSubIndex(2)
                .WithState(new DeviceState(SinglePointSscSwitchModeState, Ssc2SwitchModeParameter.States.SinglePoint))
                .WithState(new DeviceState(DisabledSscSwitchModeState, Ssc2SwitchModeParameter.States.Disabled))
                .SortStates();
            AttachParameter<Ssc2HysteresisWidthParameter>().WithVariableId("V_SSP_SSC02_Config").WithSubIndex(3);
            AttachParameter<Ssc2ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay").WithSubIndex(12)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc2ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay").WithSubIndex(12)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc2PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(12)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc2PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(13);
        }

        /// <summary>
        /// SSC4 is set up differently from SSC1 and SSC2: two set points with no unit, a Window
        /// mode, a counter source selection and an auto-reset mode, and no hysteresis width.
        /// </summary>
        private void DefineSsc4Configuration()
        {
            AttachParameter<Ssc4SetPoint1Parameter>()
                .WithVariableId("V_SSP_SSC04_Param")
                .WithSubIndex(1);
            AttachParameter<Ssc4SetPoint2Parameter>()
                .WithVariableId("V_SSP_SSC04_Param")
                .WithSubIndex(2);
            AttachParameter<Ssc4PolarityParameter>().WithVariableId("V_SSP_SSC04_Config").WithSubIndex(1);
            // All three modes are listed here, including Window (2), replacing whatever states the
            // parameter had before rather than adding to them.
            AttachParameter<Ssc4SwitchModeParameter>()
                .WithVariableId("V_SSP_SSC04_Config")
                .WithSubIndex(2)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(DisabledSscSwitchModeState, Ssc4SwitchModeParameter.States.Disabled),
                    new DeviceState(SinglePointSscSwitchModeState, Ssc4SwitchModeParameter.States.SinglePoint),
                    new DeviceState(WindowSscSwitchModeState, Ssc4SwitchModeParameter.States.Window)
                });
            // The raw order does not follow the SSC number: 0 selects the SSC2 switch counter, 1
            // the SSC1 counter and 2 both.
            AttachParameter<Ssc4SourceSelectionParameter>()
                .WithVariableId("V_SSC_SourceSettings")
                .WithSubIndex(31)
                .WithState(new DeviceState(0, Ssc4SourceSelectionParameter.States.Ssc2SwitchCounter))
                .WithState(new DeviceState(1, Ssc4SourceSelectionParameter.States.Ssc1SwitchCounter))
                .WithState(new DeviceState(2, Ssc4SourceSelectionParameter.States.Both));
            // Auto-reset shares the source settings variable at sub-index 32, next to the source
            // selection at 31.
            AttachParameter<Ssc4AutoResetModeParameter>()
                .WithVariableId("V_SSC_SourceSettings")
                .WithSubIndex(32)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1, Ssc4AutoResetModeParameter.States.On),
                    new DeviceState(0, Ssc4AutoResetModeParameter.States.Off)
                });
            // The shared delay and pulse variables use sub-index 32 and 33 for SSC4, the same
            // numbers the source settings variable uses for another meaning.
            AttachParameter<Ssc4ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay").WithSubIndex(32)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc4ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay").WithSubIndex(32)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc4PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(32)
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(SscTimeParameterMinimum)
                .WithMaxLimit(SscTimeParameterMaximum);
            AttachParameter<Ssc4PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinPulseDuration").WithSubIndex(33);
        }

        private void DefineLocalUserInterfaceParameters()
        {
            // Only raw 0 (TeachInProcess) and 1 (LockedByTeachExtern) are mapped; the two QTeach
            // and LED parameters keep their defaults, except the blue LED, which moves to
            // sub-index 22.
            AttachParameter<LocalTeachModeParameter>()
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, LocalTeachModeParameter.States.TeachInProcess),
                    new DeviceState(1, LocalTeachModeParameter.States.LockedByTeachExtern)
                });
            AttachParameter<QTeachTimeOutParameter>();
            AttachParameter<GreenLedModeParameter>();
            AttachParameter<YellowLedModeParameter>();
            AttachParameter<BlueLedModeParameter>().WithSubIndex(22);
        }

        /// <summary>
        /// Both settings share the DIDO settings variable at sub-indices 1 and 2, each replacing
        /// its states with an explicit map.
        /// </summary>
        private void DefineDigitalOutput1Parameters()
        {
            // Raw 1 to 3 map to PushPull, Npn and Pnp; raw 0 has no state.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithVariableId("V_DIDOSettings")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1, DigitalOutput1CircuitParameter.States.PushPull),
                    new DeviceState(2, DigitalOutput1CircuitParameter.States.Npn),
                    new DeviceState(3, DigitalOutput1CircuitParameter.States.Pnp)
                });
            // Source codes are sparse: 100 Off, 400 Ssc4, 1701 HardwareError and 1702
            // Ssc2orTeachExtern; no other value maps to a state.
            AttachParameter<DigitalOutput1SourceParameter>()
                .WithVariableId("V_DIDOSettings")
                .WithSubIndex(2)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(100, DigitalOutput1SourceParameter.States.Off),
                    new DeviceState(400, DigitalOutput1SourceParameter.States.Ssc4),
                    new DeviceState(1701, DigitalOutput1SourceParameter.States.HardwareError),
                    new DeviceState(1702, DigitalOutput1SourceParameter.States.Ssc2orTeachExtern)
                });
        }

        private void DefineSignalProcessingParameters()
        {
            // The active profile state is the dependent of all three profile commands attached in
            // AttachCommands.
            AttachParameter<ActiveProfileStateParameter>();
            AttachParameter<MeasurementModeStateParameter>();
            // Perturbation time is shown in milliseconds and perturbation distance in millimetres;
            // smoothing keeps its default unit.
            AttachParameter<PerturbationTimeParameter>().WithUnit(Unit.Millisecond);
            AttachParameter<PerturbationDistanceParameter>().WithUnit(Unit.Millimeter);
            AttachParameter<SmoothingFactorParameter>();
        }

        private void DefineTeachConfiguration()
        {
            // Both offsets are in the switchpoint settings, SSC 1's at sub-index 1, SSC 2's at 11;
            // factor 1: the raw value is the percentage, within ±50 %.
            AttachParameter<Ssc1TeachPointOffsetParameter>()
                .WithVariableId("V_SwitchpointSettings").WithSubIndex(1)
                .WithUnit(Unit.Percentage).WithFactor(1d).WithMinLimit(-50d).WithMaxLimit(50d);
            // A raw value of -60 lies outside the -50 to 50 limits set on both offsets.
            AttachParameter<Ssc2TeachPointOffsetParameter>()
                .WithVariableId("V_SwitchpointSettings").WithSubIndex(11)
                .WithUnit(Unit.Percentage).WithFactor(1d).WithMinLimit(-50d).WithMaxLimit(50d);
            // Raw 1 selects set point 1 and raw 2 set point 2, at sub-index 0 of the teach select
            // variable; 0 and other values have no state.
            AttachParameter<TeachChannelSelectionParameter>()
                .WithState(new DeviceState(1, TeachChannelSelectionParameter.States.SetPoint1))
                .WithState(new DeviceState(2, TeachChannelSelectionParameter.States.SetPoint2))
                .WithVariableId("V_SSP_TeachSelect").WithSubIndex(0);
            // The teach result comes from sub-index 1 of its own variable, separate from the
            // selection.
            AttachParameter<TeachStateParameter>().WithVariableId("V_SSP_TeachResult").WithSubIndex(1);
        }

        #endregion
    }
}
