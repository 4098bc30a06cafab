/*
 * Defines the shared device model for a sensor family whose concrete subclasses supply range
 * values. It registers three signals, the teach, reset and adjustment commands, and parameters for
 * switching channel SSC1, the output circuit, measurement mode, locks and diagnostics, plus one
 * validator. Each Attach override feeds builder chains that set ids, subindices, units, limits,
 * state tables and polling intervals. The only values pulled from subclasses are the setpoint
 * limits, read through the abstract range getters while AttachParameters runs. A static helper
 * separately builds the hint texts shown in the teach box for dynamic and two-point teaching of
 * SSC1.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Plugins.Sensors.OGxxx
{
    public abstract class OGxxxDeviceModelBase : DeviceModelBase
    {
        #region Const Fields

        /// <summary>
        /// Polling interval applied only to the SSC1 logic switch and setpoint 1 parameters; 1000
        /// ms means one refresh per second, and no other parameter sets an interval here.
        /// </summary>
        private const long ParameterUpdateIntervalMs = 1000;

        /// <summary>
        /// Bounds for the SSC1 release and response delays: 0 to 10000 ms, that is up to 10 s, used
        /// as min and max limits in AttachParameters.
        /// </summary>
        private readonly long _sscTimeFilterMinRangeMs = 0;
        private readonly long _sscTimeFilterMaxRangeMs = 10000;
        /// <summary>
        /// Millimeters are used for every length-valued parameter here: the potentiometer setpoint,
        /// setpoint 1 and both teach points. Being public const, other code can read it without an
        /// instance.
        /// </summary>
        public const Unit MeasurementUnit = Unit.Millimeter;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes all dependencies straight to the base; the only instance state this class adds is
        /// the two delay bounds.
        /// </summary>
        protected OGxxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each concrete model supplies its own ranges. Only the two setpoint getters are read in
        /// this class, as the limits of setpoint 1, so changing them changes that parameter's
        /// allowed range.
        /// </summary>
        public abstract long GetMeasurementRangeMin();
        public abstract long GetMeasurementRangeMax();
        public abstract long GetSetPointRangeMin();
        public abstract long GetSetPointRangeMax();

        #endregion

        #region Signals

        /// <summary>
        /// Registers the measurement value, stability state and SSC1 state signals; only the SSC1
        /// signal is given an explicit id, the other two set none here.
        /// </summary>
        protected override void AttachSignals()
        {
            AttachSignal<MeasurementValueSignal>();
            AttachSignal<StabilityStateSignal>();
            AttachSignal<Ssc1StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex3");
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each teach command is chained with the parameters tied to it, so any command touching
        /// setpoint 1 or the teach status lists those parameters.
        /// </summary>
        protected override void AttachCommands()
        {
            _ = AttachCommand<StaticTeachSetPoint1Command>().WithDependentParameter<Ssc1SetPoint1Parameter>();
            // The two static two-point steps list the same parameters except for the flag: TP1
            // uses TeachFlagSp1Tp1, TP2 uses TeachFlagSp1Tp2. Both include both teach-point values
            // and setpoint 1.
            _ = AttachCommand<TeachSp1Tp1Command>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<TeachFlagSp1Tp1Parameter>()
                .WithDependentParameter<Sp1Tp1Parameter>()
                .WithDependentParameter<Sp1Tp2Parameter>();

            _ = AttachCommand<TeachSp1Tp2Command>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<TeachFlagSp1Tp2Parameter>()
                .WithDependentParameter<Sp1Tp1Parameter>()
                .WithDependentParameter<Sp1Tp2Parameter>();

            // Starting a dynamic teach lists only teach state and quality.
            _ = AttachCommand<DynamicTeachSp1StartCommand>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>();

            // Stopping a dynamic teach adds both teach flags and setpoint 1, since this step
            // stores the evaluated switch point.
            _ = AttachCommand<DynamicTeachSp1StopCommand>()
                .WithDependentParameter<TeachFlagSp1Tp1Parameter>()
                .WithDependentParameter<TeachFlagSp1Tp2Parameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>();

            // Apply and cancel list the same three parameters: setpoint 1, teach state and teach
            // quality.
            _ = AttachCommand<ApplyTeachCommand>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>();

            _ = AttachCommand<CancelTeachCommand>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<TeachQualityParameter>();

            // These two commands are attached without any linked parameters.
            _ = AttachCommand<AdoptLocalAdjustmentCommand>();
            AttachCommand<FactoryResetCommand>();
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Registers every parameter with its builder settings. The setpoint limits call the
        /// abstract getters at this point, so a subclass's getters must already return valid values
        /// when this runs.
        /// </summary>
        protected override void AttachParameters()
        {
            AttachParameter<DeviceAdjustmentModeParameter>();

            AttachParameter<ParameterWriteAccessLockParameter>();
            AttachParameter<LocalParametrizationAccessLockParameter>();

            AttachParameter<MdcMinRangeParameter>();
            AttachParameter<MdcMaxRangeParameter>();

            _ = AttachParameter<Ssc1SetPoint1PotentiometerParameter>()
                .WithUnit(MeasurementUnit);

            // Raw 0 maps to Normally open and 1 to Normally closed, so a read of 1 shows as
            // "Normally closed". Ssc1PolarityParameter below uses the same table and title, but
            // only this one is polled every 1000 ms.
            _ = AttachParameter<Ssc1ConfigLogicSwitchParameter>()
                .WithTitle("Logic")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, PolarityParameterBase.States.NormallyOpen, "Normally open"),
                    new DeviceState(1, PolarityParameterBase.States.NormallyClosed, "Normally closed")
                })
                .WithUpdateIntervalMs(ParameterUpdateIntervalMs);

            // Factor 1 keeps raw and displayed values equal, e.g. raw 250 shows as 250 mm; limits
            // come from the subclass's setpoint range and the value is polled every second.
            _ = AttachParameter<Ssc1SetPoint1Parameter>()
                .WithFactor(1d)
                .WithUnit(MeasurementUnit)
                .WithMinLimit(GetSetPointRangeMin())
                .WithMaxLimit(GetSetPointRangeMax())
                .WithUpdateIntervalMs(ParameterUpdateIntervalMs);

            _ = AttachParameter<Ssc1PolarityParameter>()
                .WithTitle("Logic")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, PolarityParameterBase.States.NormallyOpen, "Normally open"),
                    new DeviceState(1, PolarityParameterBase.States.NormallyClosed, "Normally closed")
                });

            // Adds a mapping from raw 0x06 to the Failed teach state with a null display text,
            // given through WithState rather than as a full overwriting table.
            _ = AttachParameter<TeachStateParameter>()
                .WithState(new DeviceState(0x06, TeachStateParameter.States.Failed, null));
            AttachParameter<TeachQualityParameter>();
            AttachParameter<TeachFlagSp1Tp1Parameter>();
            AttachParameter<TeachFlagSp1Tp2Parameter>();
            _ = AttachParameter<Sp1Tp1Parameter>().WithUnit(MeasurementUnit);
            _ = AttachParameter<Sp1Tp2Parameter>().WithUnit(MeasurementUnit);

            // Both delay parameters use explicit variable ids, subindex 0 and the 0 to 10000 ms
            // bounds from the fields above.
            _ = AttachParameter<Ssc1ReleaseDelayParameter>()
                .WithVariableId("V_SSC1_ReleaseDelay")
                .WithSubIndex(0)
                .WithMinLimit(_sscTimeFilterMinRangeMs)
                .WithMaxLimit(_sscTimeFilterMaxRangeMs);

            _ = AttachParameter<Ssc1ResponseDelayParameter>()
                .WithVariableId("V_SSC1_ResponseDelay")
                .WithSubIndex(0)
                .WithMinLimit(_sscTimeFilterMinRangeMs)
                .WithMaxLimit(_sscTimeFilterMaxRangeMs);

            // Example: a raw 1 from the device is displayed as "NPN", a raw 0 as "Push-Pull".
            _ = AttachParameter<DigitalOutput1CircuitParameter>()
                .WithVariableId("V_InputOutput1DriverMode")
                .WithSubIndex(0)
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, DigitalOutputCircuitParameterBase.States.PushPull, "Push-Pull"), 
                    new DeviceState(1, DigitalOutputCircuitParameterBase.States.Npn, "NPN"), 
                    new DeviceState(2, DigitalOutputCircuitParameterBase.States.Pnp, "PNP")
                });

            // Display names differ from the state names: Normal shows as "Standard", PowerMode as
            // "Power" and SpeedMode as "Speed".
            _ = AttachParameter<MeasurementModeParameter>()
                .WithVariableId("V_MeasurementMode")
                .WithSubIndex(0)
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, MeasurementModeParameter.States.Normal, "Standard"),
                    new DeviceState(1, MeasurementModeParameter.States.HighResolution, "High resolution"), 
                    new DeviceState(2, MeasurementModeParameter.States.PowerMode, "Power"), 
                    new DeviceState(3, MeasurementModeParameter.States.SpeedMode, "Speed")
                });

            // Device state and temperature set only subindex 0 and no variable id, unlike the
            // parameters above.
            _ = AttachParameter<DeviceStateParameter>()
                .WithSubIndex(0);

            _ = AttachParameter<DeviceTemperatureLongParameter>()
                .WithSubIndex(0);

            // No limits, unit or state table are set for the counter.
            _ = AttachParameter<Ssc1SwitchCountParameter>()
                .WithVariableId("V_SSC1SwitchCounts")
                .WithSubIndex(0)
                .WithTitle("Switch counter");

        }

        #endregion

        #region Validators

        /// <summary>
        /// A single IoddValidator is attached, built with the arguments 1, 0, 0 as given.
        /// </summary>
        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 0, 0));
        }

        #endregion

        /// <summary>
        /// Builds the teach-box hint texts for SSC1 only: two texts for dynamic teach keyed by
        /// StartTeach and StopTeach, and two for two-point teach keyed by TeachTp1 and TeachTp2.
        /// Each call creates new collections, so callers get separate objects.
        /// </summary>
        public static HintTextCollections CreateHintTextCollectionsForTeachBox()
        {
            var dynamicTeachHintTextCollection = new DynamicTeachHintTextCollection();
            dynamicTeachHintTextCollection.SetHintTextFor(
                "Press \"Start teach\" to start the data acquisition.\n\u000BThe switch point will be defined based on the evaluated minimum and maximum value:\n\u000B«TP 1 = min. value» and «TP 2 = max. value»",
                TeachStates.StartTeach,
                SscType.Ssc1);
            dynamicTeachHintTextCollection.SetHintTextFor(
                "Run the process or move the object through the fork of the sensor.\n\u000BPress \"Stop teach\" to stop the data acquisition and store the evaluated threshold value or press \"Cancel teach\" to cancel the teach process and reject the value.",
                TeachStates.StopTeach,
                SscType.Ssc1);

            var twoPointTeachHintTextCollection = new TwoPointTeachHintTextCollection();
            // TP 1 is taught with the object in the fork to get the minimum, TP 2 without an
            // object to get the maximum.
            twoPointTeachHintTextCollection.SetHintTextFor(
                "Place the object within the fork of the sensor and press \"Teach TP 1\" in order to evaluate the minimum value.",
                TeachStates.TeachTp1,
                SscType.Ssc1);
            twoPointTeachHintTextCollection.SetHintTextFor(
                "Place no object within the fork of the sensor and press \"Teach TP 2\" in order to evaluate the maximum value.",
                TeachStates.TeachTp2,
                SscType.Ssc1);

            // Both collections are returned together in one object.
            return new HintTextCollections
            {
                DynamicTeachHintTextCollection  = dynamicTeachHintTextCollection,
                TwoPointTeachHintTextCollection = twoPointTeachHintTextCollection
            };
        }
    }
}
