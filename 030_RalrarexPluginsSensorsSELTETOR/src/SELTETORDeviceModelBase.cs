/*
 * Builds the common device model that concrete SELTETOR models derive from. It overrides the base
 * class's attach hooks to register parameters (with their limits, factors and device-code state
 * maps), the measured value and process-data signals, two reset commands and one validator. Every
 * signal gets one description per state of the display control value parameter. Each description's
 * id comes from formatting a P_ProcessData template with a direction and a subindex through
 * GetSignalIn or GetSignalOut. Initialize fetches the Cs nominal process value parameter and
 * subscribes to its changes, and each change raises EvaluableMeasuringRangeChanged with a range of
 * ±1.2 times its scaled value. Dispose removes that subscription, so it expects Initialize to have
 * run first.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Remote;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using IDeviceSignalDescription = Ralrarex.Common.SensorPlugin.DeviceLayer.IDeviceSignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.LowPassFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote;

namespace Ralrarex.Plugins.Sensors.SELTETOR
{
    /// <summary>
    /// Abstract, so only derived models are created. The constructor passes its four dependencies
    /// straight to DeviceModelBase and does nothing else.
    /// </summary>
    public abstract class SELTETORDeviceModelBase : DeviceModelBase, IDABDeviceModel
    {
        /// <summary>
        /// Number format for each numeric description that CreateMdcDescriptorWith builds for the
        /// measured value signal. The input status signals in AttachPdiSignal use
        /// NumberFormat.FixedDecimal instead.
        /// </summary>
        public const NumberFormat ProcessValueNumberFormat = NumberFormat.TwoDecimal;

        /// <summary>
        /// Symmetric limits of -20000 to 20000 for the SSC set points and the process value offset
        /// and sensitivity. The maximum is also the upper limit of both hysteresis widths.
        /// </summary>
        public const long EvaluableProcessValueMinRange = -20000L;
        public const long EvaluableProcessValueMaxRange = 20000L;

        /// <summary>
        /// Lower and upper limit for the release delay, response delay and pulse duration
        /// parameters of both SSC channels.
        /// </summary>
        public const long SscParametersMinRange = 0L;
        public const long SscParametersMaxRange = 86400000L;
        /// <summary>
        /// Given as factor to the set point, hysteresis width, nominal value, offset, sensitivity
        /// and process value parameters, and as scale factor to every measured value description in
        /// CreateMdcDescriptorWith, so all of them share one scaling.
        /// </summary>
        public const double HundredThousandthScaleFactor = 0.00001D;

        /// <summary>
        /// Limits for the transducer offsets, the remote signal value and the physical input
        /// signal. The same ±3.8 bound appears in the input signal entries of the detailed device
        /// state list.
        /// </summary>
        public const double InputSignalMinRange = -3.8D;
        public const double InputSignalMaxRange = 3.8D;

        /// <summary>
        /// Limits of 0 to 10000 for both nominal process value parameters. The minimum is also the
        /// lower limit of both hysteresis widths.
        /// </summary>
        public const long NominalProcessValueMinRange = 0L;
        public const long NominalProcessValueMaxRange = 10000L;

        /// <summary>
        /// Display names handed to AttachPdiSignal for the four input status signals, which are
        /// read at subindices 3 to 6.
        /// </summary>
        private const string Ssc1StateSignalName = "SSC 1 state";
        private const string Ssc2StateSignalName = "SSC 2 state";
        private const string QualityStateSignalName = "Quality bit";
        private const string AlarmStateSignalName = "Alarm bit";

        /// <summary>
        /// Display names handed to AttachPdoSignal for the four output command signals, which are
        /// written at subindices 3 to 6.
        /// </summary>
        private const string SampleAndHoldSignalName = "S&H trigger";
        private const string TeachInOffsetTaringSignalName = "Teach-in offset/taring";
        private const string MemoryResetSignalName = "Memory reset";
        private const string TeachInSensitivitySignalName = "Teach-in sensitivity";

        /// <summary>
        /// Templates for string.Format: {0} takes the direction ("In" or "Out") and {1} the
        /// subindex. For example, SignalIdTon with Out and 5 gives P_ProcessDataOutTon_SubIndex5.
        /// Each template is paired with one display control state in every attach method, and its
        /// text is used exactly as written.
        /// </summary>
        private const string SignalIdNewton = "P_ProcessData{0}Newton_SubIndex{1}";
        private const string SignalIdKiloNewton = "P_ProcessData{0}Kilonewton_SubIndex{1}";
        private const string SignalIdMegaNewton = "P_ProcessData{0}Meganewton_SubIndex{1}";
        private const string SignalIdKiloGramm = "P_ProcessData{0}Kilogram_SubIndex{1}";
        private const string SignalIdTon = "P_ProcessData{0}Ton_SubIndex{1}";
        private const string SignalIdMilliVoltPerVolt = "P_ProcessData{0}MillvoltPerVolt_SubIndex{1}";
        private const string SignalIdMicroMeterPerMeter = "P_ProcessData{0}MicormeterPerMeter_SubIndex{1}";

        /// <summary>
        /// Assigned only in Initialize and then read by GetActualEvaluableMeasurementRange, the
        /// change handler and Dispose. It is null until Initialize runs, so none of these may be
        /// called before then.
        /// </summary>
        private ICsNominalProcessValueParameter _nominalProcessValueParameter;


        /// <summary>
        /// Raised with the recomputed minimum and maximum each time the nominal process value
        /// changes. Subscribing in Initialize does not raise it for the value already present.
        /// </summary>
        public event EventHandler<EvaluableMeasuringRangeChangedEventArgs> EvaluableMeasuringRangeChanged;


        /// <summary>
        /// The model's own setup happens in Initialize and the attach overrides, not here.
        /// </summary>
        protected SELTETORDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor,
            variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Unsubscribes before base.Dispose, so the nominal parameter's event no longer calls into
        /// this model once it is disposed.
        /// </summary>
        public override void Dispose()
        {
            _nominalProcessValueParameter.ValueChanged -= NominalProcessValueParameter_ValueChanged;

            base.Dispose();
        }

        /// <summary>
        /// The lookup comes after base.Initialize. The handler added here is the same method
        /// Dispose removes, so the subscription and unsubscription stay paired.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Cached so the range can be computed on each change, and the handler removed in
            // Dispose, without looking the parameter up again.
            _nominalProcessValueParameter = GetParameter<ICsNominalProcessValueParameter>();

            _nominalProcessValueParameter.ValueChanged += NominalProcessValueParameter_ValueChanged;
        }

        /// <summary>
        /// Returns a range symmetric about zero whose bound is 1.2 times the current scaled nominal
        /// value. A scaled value of 50 gives (-60, 60), and 0 gives zero at both ends. The value is
        /// read on each call, so the result follows the latest nominal setting.
        /// </summary>
        public (double minimumMeasuringRange, double maximumMeasuringRange) GetActualEvaluableMeasurementRange()
        {
            var bound = _nominalProcessValueParameter.ScaledValue * 1.2D;

            return (-bound, bound);
        }

        /// <summary>
        /// Each signal attached here is keyed on the display control value parameter. For each of
        /// its seven states the signal uses a different id template, so the state selected on the
        /// device decides which process data id feeds the signal.
        /// </summary>
        protected override void AttachSignals()
        {
            // The measured value takes a descriptor per display state rather than a plain
            // description, and each descriptor fixes the unit for that state. For example, Nominal
            // uses the kilonewton template with Unit.Kilonewton, and InputSignal uses the
            // micrometer-per-meter template.
            AttachSignal<MeasurementValueSignal>()
                .WithMultipleSources(GetParameter<IDisplayControlValueParameter>(),
                    new List<IDeviceSignalDescription>
                    {
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.Absolute,
                            CreateMdcDescriptorWith(SignalIdNewton, Unit.Newton)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.Nominal,
                            CreateMdcDescriptorWith(SignalIdKiloNewton, Unit.Kilonewton)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.Effective,
                            CreateMdcDescriptorWith(SignalIdMegaNewton, Unit.Meganewton)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.Maximum,
                            CreateMdcDescriptorWith(SignalIdKiloGramm, Unit.Kilogram)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.Minimum,
                            CreateMdcDescriptorWith(SignalIdTon, Unit.Ton)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.OutputValue,
                            CreateMdcDescriptorWith(SignalIdMilliVoltPerVolt, Unit.MilliVoltPerVolt)),
                        new SignalDescriptionWithDescriptor(DisplayControlValueParameter.States.InputSignal,
                            CreateMdcDescriptorWith(SignalIdMicroMeterPerMeter, Unit.MicrometerPerMeter))
                    });

            // Input status signals read subindices 3 to 6 of whichever template the display state
            // selects. For example, SSC 1 state under Absolute reads
            // P_ProcessDataInNewton_SubIndex3.
            this.AttachPdiSignal<Ssc1StateSignal>(Ssc1StateSignalName, 3);
            this.AttachPdiSignal<Ssc2StateSignal>(Ssc2StateSignalName, 4);
            this.AttachPdiSignal<QualityBitStateSignal>(QualityStateSignalName, 5);

            this.AttachPdiSignal<AlarmStateSignal>(AlarmStateSignalName, 6);

            // Output command signals reuse subindices 3 to 6 on the Out side. Each is also
            // described by a SET_ prefixed id, as built in AttachPdoSignal.
            this.AttachPdoSignal<SampleAndHoldTriggerPdoSignal>(SampleAndHoldSignalName, 3);
            this.AttachPdoSignal<TeachInOffsetTaringPdoSignal>(TeachInOffsetTaringSignalName, 4);
            this.AttachPdoSignal<MemoryResetPdoSignal>(MemoryResetSignalName, 5);
            this.AttachPdoSignal<TeachInSensitivityPdoSignal>(TeachInSensitivitySignalName, 6);
        }

        /// <summary>
        /// Both reset commands are attached with no builder options.
        /// </summary>
        protected override void AttachCommands()
        {
            AttachCommand<FactoryResetCommand>();
            AttachCommand<FactoryAdjustmentsResetCommand>();
        }

        /// <summary>
        /// Each AttachParameter call returns a builder. The chained calls set, for that parameter
        /// only, the device variable id, subindex, limits, factor, unit, number format, title,
        /// dependents, or the map from device codes to states.
        /// </summary>
        protected override void AttachParameters()
        {
            // The SSC 1 block: the mode and enable parameters come first with no options, then the
            // valued parameters with their limits.
            AttachParameter<Ssc1PolarityParameter>();
            AttachParameter<Ssc1HysteresisWidthModeParameter>();
            AttachParameter<Ssc1ReleaseDelayParameter>();
            AttachParameter<Ssc1ResponseDelayEnabledParameter>();
            AttachParameter<Ssc1ReleaseDelayEnabledParameter>();
            AttachParameter<Ssc1MinPulseDurationEnabledParameter>();
            // Release and response delays take the SSC limits of 0 to 86400000.
            AttachParameter<Ssc1ReleaseDelayParameter>()
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            AttachParameter<Ssc1ResponseDelayParameter>()
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            // Unlike the set points, the hysteresis width is given a unit. Its lower limit comes
            // from the nominal constant (0) and its upper limit from the evaluable constant
            // (20000).
            AttachParameter<Ssc1HysteresisWidthParameter>()
                .WithUnit(Unit.Pascal)
                .WithFactor(HundredThousandthScaleFactor)
                .WithMinLimit(NominalProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange);
            // Both SSC 1 set points name the variable V_SSC1_Param. Their limits span the full
            // evaluable range, negative values included.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSC1_Param")
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithVariableId("V_SSC1_Param")
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);
            // Pulse duration and pulse duration mode of both SSCs all name the variable
            // V_SSC_MinimalPulseDuration.
            AttachParameter<Ssc1PulseDurationParameter>()
                .WithVariableId("V_SSC_MinimalPulseDuration")
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            AttachParameter<Ssc1PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinimalPulseDuration");
            // The hysteresis alignment modes of both SSCs share V_SSC_HysteresisSettings. They are
            // told apart only by subindex: 5 here and 15 for SSC 2.
            AttachParameter<Ssc1HysteresisAlignmentModeParameter>()
                .WithVariableId("V_SSC_HysteresisSettings")
                .WithSubIndex(5);

            // Device codes 1, 2 and 3 map to normally open, normally closed and window. No other
            // code has a state in this map.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(1,
                    Ssc1SwitchModeParameter.States.NormallyOpen))
                .WithState(new DeviceState(2,
                    Ssc1SwitchModeParameter.States.NormallyClosed))
                .WithState(new DeviceState(3,
                    Ssc1SwitchModeParameter.States.Window));

            // SSC 2 repeats the SSC 1 block with its own types. The differences are the explicit
            // hysteresis width subindex 11, the variable V_SSC2_Param for the set points, and
            // subindex 15 for alignment mode.
            AttachParameter<Ssc2PolarityParameter>();
            AttachParameter<Ssc2HysteresisWidthModeParameter>();
            AttachParameter<Ssc2ReleaseDelayParameter>();
            AttachParameter<Ssc2ResponseDelayEnabledParameter>();
            AttachParameter<Ssc2ReleaseDelayEnabledParameter>();
            AttachParameter<Ssc2MinPulseDurationEnabledParameter>();
            AttachParameter<Ssc2ReleaseDelayParameter>()
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            AttachParameter<Ssc2ResponseDelayParameter>()
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            AttachParameter<Ssc2HysteresisWidthParameter>()
                .WithSubIndex(11)
                .WithUnit(Unit.Pascal)
                .WithFactor(HundredThousandthScaleFactor)
                .WithMinLimit(NominalProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange);
            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithVariableId("V_SSC2_Param")
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<Ssc2SetPoint2Parameter>()
                .WithVariableId("V_SSC2_Param")
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);
            // Shares V_SSC_MinimalPulseDuration with the SSC 1 pulse duration parameters and uses
            // the same SSC limits.
            AttachParameter<Ssc2PulseDurationParameter>()
                .WithVariableId("V_SSC_MinimalPulseDuration")
                .WithMinLimit(SscParametersMinRange)
                .WithMaxLimit(SscParametersMaxRange);
            AttachParameter<Ssc2PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinimalPulseDuration");
            // Subindex 15 keeps this apart from the SSC 1 alignment mode at subindex 5 in the same
            // variable.
            AttachParameter<Ssc2HysteresisAlignmentModeParameter>()
                .WithVariableId("V_SSC_HysteresisSettings")
                .WithSubIndex(15);
            // Same code map as SSC 1: 1, 2 and 3 for normally open, normally closed and window.
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithState(new DeviceState(1,
                    Ssc2SwitchModeParameter.States.NormallyOpen))
                .WithState(new DeviceState(2,
                    Ssc2SwitchModeParameter.States.NormallyClosed))
                .WithState(new DeviceState(3,
                    Ssc2SwitchModeParameter.States.Window));

            // The four MDC descriptor fields (minimum, maximum, unit code and scale exponent) all
            // name V_MDC_Descriptor.
            AttachParameter<MdcMinRangeParameter>()
                .WithVariableId("V_MDC_Descriptor");
            AttachParameter<MdcMaxRangeParameter>()
                .WithVariableId("V_MDC_Descriptor");
            // Maps device unit codes to units; for example, a reported 1122 becomes
            // Unit.Kilonewton and 1425 becomes Unit.MilliVoltPerVolt. The process value parameters
            // further down take their unit from this parameter.
            AttachParameter<MdcUnitCodeParameter>()
                .WithVariableId("V_MDC_Descriptor")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1088, Unit.Kilogram),
                    new DeviceState(1092, Unit.Ton),
                    new DeviceState(1120, Unit.Newton),
                    new DeviceState(1121, Unit.Meganewton),
                    new DeviceState(1122, Unit.Kilonewton),
                    new DeviceState(1423, Unit.MicrometerPerMeter),
                    new DeviceState(1425, Unit.MilliVoltPerVolt)
                });
            AttachParameter<MdcScaleExponentParameter>()
                .WithVariableId("V_MDC_Descriptor");
            // MDC source reads V_MDCSelection with codes 2 to 7, the same six states
            // CreateMdcDescriptorWith describes. It declares the four descriptor parameters above
            // as its dependents.
            AttachParameter<MdcSourceParameter>()
                .WithVariableId("V_MDCSelection")
                .WithState(new DeviceState(2,
                    MdcSourceParameter.States.Logic_Output))
                .WithState(new DeviceState(3,
                    MdcSourceParameter.States.Output_Value))
                .WithState(new DeviceState(4,
                    MdcSourceParameter.States.ProcessValue))
                .WithState(new DeviceState(5,
                    MdcSourceParameter.States.Physical_Input_Signal))
                .WithState(new DeviceState(6,
                    MdcSourceParameter.States.ProcessTemperature))
                .WithState(new DeviceState(7,
                    MdcSourceParameter.States.PeakPeakProcessValue))
                .WithDependentParameter<MdcMinRangeParameter>()
                .WithDependentParameter<MdcMaxRangeParameter>()
                .WithDependentParameter<MdcUnitCodeParameter>()
                .WithDependentParameter<MdcScaleExponentParameter>();

            // This is the only parameter given an update interval, 1000 ms.
            AttachParameter<NumberOfTaringsLifeTimeParameter>()
                .WithUpdateIntervalMs(1000ul);

            AttachParameter<DeviceStateParameter>();
            // Each entry pairs a three-byte status code with a title and, for all but the last, a
            // detail text. The two 120% entries use the same factor that
            // GetActualEvaluableMeasurementRange applies to the nominal value.
            AttachParameter<DetailedDeviceStateParameter>()
                .WithDetailedDeviceStatusDescriptions(new List<DetailedDeviceStatusDescription>
                {
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x00 },
                        "Process value outside of nominal range", "> 1 · nominal process value"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x01 },
                        "Process value outside of nominal range", "< -1 · nominal process value"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xF4, 0x18, 0x02 },
                        "Process value out of measurable range", "> 2 · nominal process value"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xF4, 0x18, 0x03 },
                        "Process value out of measurable range", "< -2 · nominal process value"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x04 },
                        "Analog output out of range", "> maximum of analog output"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x05 },
                        "Analog output out of range", "< minimum of analog output"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xF4, 0x18, 0x06 },
                        "Input signal out of range", "Outside of ± 3.8 mV/V"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xF4, 0x18, 0x07 },
                        "Input signal out of range", "Short or open wire"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x08 },
                        "Nominal process value range is outside of measurable input range", "120% nominal value; > 3.8 mV/V"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x18, 0x09 },
                        "Nominal process value range is outside of measurable input range", "-120% nominal value; < -3.8 mV/V"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x51, 0x10 },
                        "Supply voltage out of range", "> 30V"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x51, 0x11 },
                        "Supply voltage out of range", "< 18V"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xE4, 0x8C, 0x01 },
                        "Enabled remote operation", "Input signal is set remotely"),
                    new DetailedDeviceStatusDescription(new byte[] { 0xF4, 0x50, 0x10 },
                        "System error (soft- or hardware)")
                });

            // The two operation time parameters get separate titles, lifetime and power up.
            AttachParameter<OperationTimeLifeTimeParameter>()
                .WithTitle("Lifetime operation time");
            AttachParameter<OperationTimePowerUpParameter>()
                .WithTitle("Power up operation time");

            AttachParameter<BootCyclesLifeTimeParameter>()
                .WithVariableId("V_NumberPowerOnCycles");

            AttachParameter<InputLowPassFilterEnableParameter>();
            AttachParameter<InputLowPassFilterCutOffFrequencyParameter>();

            // Both SIOs take the same device codes; 2 to 4 and 7 to 9 name no function.
            var sioFunctions = new[]
            {
                new DeviceState(0, SioFunctionSelectionParameterBase.States.SswitchingOutput1),
                new DeviceState(1, SioFunctionSelectionParameterBase.States.SswitchingOutput2),
                new DeviceState(5, SioFunctionSelectionParameterBase.States.SqualityBit),
                new DeviceState(6, SioFunctionSelectionParameterBase.States.Dalarm),
                new DeviceState(10, SioFunctionSelectionParameterBase.States.Inactive),
                new DeviceState(11, SioFunctionSelectionParameterBase.States.TeachInOffsetTare),
                new DeviceState(12, SioFunctionSelectionParameterBase.States.MemoryReset),
                new DeviceState(13, SioFunctionSelectionParameterBase.States.SampleAndHold),
                new DeviceState(14, SioFunctionSelectionParameterBase.States.TeachInSensitivity)
            };
            // Both SIO selections receive the same array of nine states, so editing that array
            // changes the map for both.
            AttachParameter<Sio1FunctionSelectionParameter>().WithOverwritingStates(sioFunctions);
            AttachParameter<Sio2FunctionSelectionParameter>().WithOverwritingStates(sioFunctions);
            // The input delays get only an upper limit of 3.6e+6; no lower limit is set here.
            AttachParameter<Sio1InputDelayParameter>()
                .WithMaxLimit(3.6e+6);
            AttachParameter<Sio2InputDelayParameter>()
                .WithMaxLimit(3.6e+6);

            // The Fs and Cs pairs below carry matching limits. Only the Cs process value unit
            // declares MdcUnitCodeParameter as a dependent.
            AttachParameter<FsProcessValueUnitParameter>();
            AttachParameter<CsProcessValueUnitParameter>()
                .WithDependentParameter<MdcUnitCodeParameter>();
            // Transducer offsets use six decimals and the ±3.8 input signal limits.
            AttachParameter<FsTransducerOffsetParameter>()
                .WithNumberFormat(NumberFormat.SixDecimal)
                .WithMinLimit(InputSignalMinRange)
                .WithMaxLimit(InputSignalMaxRange);
            AttachParameter<CsTransducerOffsetParameter>()
                .WithNumberFormat(NumberFormat.SixDecimal)
                .WithMinLimit(InputSignalMinRange)
                .WithMaxLimit(InputSignalMaxRange);
            AttachParameter<FsNominalProcessValueParameter>()
                .WithFactor(HundredThousandthScaleFactor)
                .WithMinLimit(NominalProcessValueMinRange)
                .WithMaxLimit(NominalProcessValueMaxRange);
            // Limited to 0 to 10000 with the shared factor. Initialize fetches the nominal value
            // through ICsNominalProcessValueParameter, and its scaled value drives the evaluable
            // range.
            AttachParameter<CsNominalProcessValueParameter>()
                .WithFactor(HundredThousandthScaleFactor)
                .WithMinLimit(NominalProcessValueMinRange)
                .WithMaxLimit(NominalProcessValueMaxRange);
            // Nominal sensitivities are limited to -3 to 3 with six decimals, narrower than the
            // ±3.8 input signal range.
            AttachParameter<CsNominalSensitivityParameter>()
                .WithNumberFormat(NumberFormat.SixDecimal)
                .WithMinLimit(-3)
                .WithMaxLimit(3);
            AttachParameter<FsNominalSensitivityParameter>()
                .WithNumberFormat(NumberFormat.SixDecimal)
                .WithMinLimit(-3)
                .WithMaxLimit(3);
            AttachParameter<AverageFilterLengthModeParameter>();

            // Like the set points, offset and sensitivity take the evaluable limits and the shared
            // factor.
            AttachParameter<ProcessValueOffsetParameter>()
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<ProcessValueSensitivityEnableParameter>();
            AttachParameter<ProcessValueSensitivityParameter>()
                .WithMinLimit(EvaluableProcessValueMinRange)
                .WithMaxLimit(EvaluableProcessValueMaxRange)
                .WithFactor(HundredThousandthScaleFactor);

            // The remote signal value uses the ±3.8 input signal limits. The enable and selection
            // parameters before it take no options.
            AttachParameter<RemoteSignalEnableParameter>();
            AttachParameter<RemoteSignalSelectionParameter>();
            AttachParameter<RemoteSignalValueParameter>()
                .WithMinLimit(InputSignalMinRange)
                .WithMaxLimit(InputSignalMaxRange);
            AttachParameter<CpuTemperatureParameter>();

            // The physical input signal is bounded by the same ±3.8 limits as the remote value.
            AttachParameter<PhysicalInputSignalParameter>()
                .WithMinLimit(InputSignalMinRange)
                .WithMaxLimit(InputSignalMaxRange);

            // The process value and the five related values after it take their unit from
            // MdcUnitCodeParameter, so the unit code map above decides how they are labelled.
            AttachParameter<ProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<MinMeasuredProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<MaxMeasuredProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<PeakPeakProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<SampleAndHoldProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);
            AttachParameter<SampleAndHoldDeltaProcessValueParameter>()
                .WithUnitProvidingParameter<MdcUnitCodeParameter>()
                .WithFactor(HundredThousandthScaleFactor);

            AttachParameter<DataStorageLockParameter>();

            // Maps codes 0, 1, 2, 4, 5, 12 and 13 to the seven display states that every signal in
            // AttachSignals, AttachPdiSignal and AttachPdoSignal is keyed on. Codes 3 and 6 to 11
            // get no state.
            AttachParameter<DisplayControlValueParameter>()
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, DisplayControlValueParameter.States.Absolute),
                    new DeviceState(1, DisplayControlValueParameter.States.Nominal),
                    new DeviceState(2, DisplayControlValueParameter.States.Effective),
                    new DeviceState(4, DisplayControlValueParameter.States.Maximum),
                    new DeviceState(5, DisplayControlValueParameter.States.Minimum),
                    new DeviceState(13, DisplayControlValueParameter.States.InputSignal),
                    new DeviceState(12, DisplayControlValueParameter.States.OutputValue)
                });
        }

        /// <summary>
        /// The only validator attached; its three arguments are passed as given.
        /// </summary>
        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 0, 0));
        }

        /// <summary>
        /// Builds the measured value descriptor for one display state. It keys on the MDC source
        /// parameter and gives each of the six source states (codes 2 to 7) an identical
        /// description: signalId at subindex 1, the shared scale factor, the given unit,
        /// ProcessValueNumberFormat, null, 100 and 0. The id and unit therefore depend only on the
        /// template and unit passed in; for example, the Newton template yields
        /// P_ProcessDataInNewton_SubIndex1 in Newton for every source. The MDC source parameter is
        /// looked up on each call.
        /// </summary>
        private DeviceSignalDescriptor CreateMdcDescriptorWith(string signalId, Unit unit)
        {
            return new(GetParameter<IMdcSourceParameter>(), new List<NumericSignalDescription>
            {
                new(MdcSourceParameter.States.Logic_Output,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d),
                new(MdcSourceParameter.States.Output_Value,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d),
                new(MdcSourceParameter.States.ProcessValue,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d),
                new(MdcSourceParameter.States.Physical_Input_Signal,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d),
                new(MdcSourceParameter.States.ProcessTemperature,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d),
                new(MdcSourceParameter.States.PeakPeakProcessValue,
                    TitleSource.StateFlag,
                    GetSignalIn(signalId, 1), HundredThousandthScaleFactor, unit, ProcessValueNumberFormat,
                    null, 100d, 0d)
            });
        }

        /// <summary>
        /// Attaches one numeric input signal with a description for each of the seven display
        /// states. Each reads that state's template on the In side at subIndex, with scale factor
        /// 1, Unit.Pascal, fixed decimals and a maximum of 100. Only the template varies from state
        /// to state.
        /// </summary>
        private void AttachPdiSignal<T>(string signalName, int subIndex) where T : IDeviceSignal
        {
            AttachSignal<T>()
                .WithMultipleSources(GetParameter<IDisplayControlValueParameter>(),
                    new List<IDeviceSignalDescription>
                    {
                        new NumericSignalDescription(DisplayControlValueParameter.States.Absolute, signalName,
                            GetSignalIn(SignalIdNewton, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.Nominal, signalName,
                            GetSignalIn(SignalIdKiloNewton, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.Effective, signalName,
                            GetSignalIn(SignalIdMegaNewton, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.Maximum, signalName,
                            GetSignalIn(SignalIdKiloGramm, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.Minimum, signalName,
                            GetSignalIn(SignalIdTon, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.OutputValue, signalName,
                            GetSignalIn(SignalIdMilliVoltPerVolt, subIndex), scaleFactor: 1D,
                            Unit.Pascal, NumberFormat.FixedDecimal, maximum: 100D),
                        new NumericSignalDescription(DisplayControlValueParameter.States.InputSignal, signalName,
                            GetSignalIn(SignalIdMicroMeterPerMeter, subIndex), scaleFactor: 1D, Unit.Pascal,
                            NumberFormat.FixedDecimal, maximum: 100D)
                    });
        }

        /// <summary>
        /// Attaches one boolean output signal with two lists of seven descriptions, both on the Out
        /// side at subIndex. The second list differs only by the SET_ prefix that GetSignalOut adds
        /// when isSet is true; for example, Minimum at subindex 5 gives
        /// SET_P_ProcessDataOutTon_SubIndex5.
        /// </summary>
        private void AttachPdoSignal<T>(string signalName, int subIndex)
            where T : PdoSignalBase<bool>
        {
            AttachSignal<T>()
                .WithMultipleSources(GetParameter<IDisplayControlValueParameter>(),
                    new List<IDeviceSignalDescription>
                    {
                        new StateSignalDescription(DisplayControlValueParameter.States.Absolute,
                            signalName, GetSignalOut(SignalIdNewton, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Nominal,
                            signalName, GetSignalOut(SignalIdKiloNewton, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Effective,
                            signalName, GetSignalOut(SignalIdMegaNewton, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Maximum,
                            signalName, GetSignalOut(SignalIdKiloGramm, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Minimum,
                            signalName, GetSignalOut(SignalIdTon, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.OutputValue,
                            signalName, GetSignalOut(SignalIdMilliVoltPerVolt, subIndex), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.InputSignal,
                            signalName, GetSignalOut(SignalIdMicroMeterPerMeter, subIndex), 100d)
                    }, new List<IDeviceSignalDescription>
                    {
                        new StateSignalDescription(DisplayControlValueParameter.States.Absolute,
                            signalName, GetSignalOut(SignalIdNewton, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Nominal,
                            signalName, GetSignalOut(SignalIdKiloNewton, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Effective,
                            signalName, GetSignalOut(SignalIdMegaNewton, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Maximum,
                            signalName, GetSignalOut(SignalIdKiloGramm, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.Minimum,
                            signalName, GetSignalOut(SignalIdTon, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.OutputValue,
                            signalName, GetSignalOut(SignalIdMilliVoltPerVolt, subIndex, true), 100d),
                        new StateSignalDescription(DisplayControlValueParameter.States.InputSignal,
                            signalName, GetSignalOut(SignalIdMicroMeterPerMeter, subIndex, true), 100d)
                    });
        }

        /// <summary>
        /// Ignores the event arguments and recomputes the range from the parameter's current scaled
        /// value. With no subscribers, the null-conditional call does nothing.
        /// </summary>
        private void NominalProcessValueParameter_ValueChanged(object sender,
            ValueChangedEventArgs<object> e)
        {
            var (min, max) = GetActualEvaluableMeasurementRange();

            EvaluableMeasuringRangeChanged?.Invoke(this,
                new EvaluableMeasuringRangeChangedEventArgs(min, max));
        }

        /// <summary>
        /// Fills the template for the reading side; for example, SignalIdKiloGramm with 4 gives
        /// P_ProcessDataInKilogram_SubIndex4. Every template in this class has both {0} and {1},
        /// which string.Format needs here.
        /// </summary>
        private static string GetSignalIn(string signalId, int subIndex)
        {
            return string.Format(signalId, "In", subIndex);
        }

        /// <summary>
        /// Fills the template for the writing side and prefixes SET_ when isSet is true. For
        /// example, SignalIdNewton with 3 gives P_ProcessDataOutNewton_SubIndex3, or
        /// SET_P_ProcessDataOutNewton_SubIndex3 when isSet is true.
        /// </summary>
        private static string GetSignalOut(string signalId, int subIndex, bool isSet = false)
        {
            return (isSet ? "SET_" : string.Empty) + string.Format(signalId, "Out", subIndex);
        }
    }
}
