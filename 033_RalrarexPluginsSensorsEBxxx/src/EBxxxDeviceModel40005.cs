/*
 * Defines the device model for one EBxxx variant by overriding the hooks of EBxxxDeviceModelBase,
 * and adds no logic of its own. The constructor only forwards its four dependencies to the base.
 * The overrides declare the model additions, process-data signals, commands, parameters and
 * validator, mostly as fluent builder chains. Each chain binds an item to a device variable id and
 * can also set a sub-index, title, number format or a replacement list of raw-value states. The
 * two static helpers build the raw-value-to-state maps that two of the additions receive.
 */
namespace Ralrarex.Plugins.Sensors.EBxxx
{
    using System.Collections.Generic;

    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
    using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
    using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
    using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
    using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

    /// <summary>
    /// Sealed variant that holds no state of its own; everything it configures is declared in the
    /// overrides below.
    /// </summary>
    public sealed class EBxxxDeviceModel40005 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EBxxxDeviceModel40005"/> class.
        /// </summary>
        /// <param name="sensor">The sensor</param>
        /// <param name="variableSyncManager">The variable sync manager</param>
        /// <param name="deviceCommandFactory">The device command factory</param>
        /// <param name="builderContainer">The builder container</param>
        public EBxxxDeviceModel40005(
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

        /// <inheritdoc/>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Returns a fresh array on each call. SquareWaveOutputAddition receives two literal
            // true flags plus the circuit state map, and OutputSAddition receives the output 1
            // function map; the other additions are built without arguments.
            return new IDeviceModelAddition[]
            {
                new SquareWaveOutputAddition(true, true, GetSquareWaveOutputCircuitStates()),
                new QualityLongAddition(),
                new LedAddition(),
                new ReferenceOutputAddition(),
                new OutputSAddition(GetOutput1FunctionStates()),
                new AdditionalCmFunctionsAddition(),
                new DeviceTemperatureCmAddition(),
                new WorkingDistanceCmAddition(),
                new WorkingDistanceLimitAddition(),
                new SpeedCmAddition(),
            };
        }

        /// <inheritdoc/>
        protected override void AttachSignals()
        {
            // The base signals are attached before the variant-specific ones.
            base.AttachSignals();

            // Each signal is bound by id to one sub-index of the process data input. This override
            // covers sub-indices 1, 2, 4, 5, 6, 7 and 8; sub-index 3 isn't attached here.
            AttachSignal<SpeedValueSignal>()
                .WithId("PI_ProcessDataIn_SubIndex1");
            AttachSignal<PositionValueSignal>()
                .WithId("PI_ProcessDataIn_SubIndex2");
            AttachSignal<Ssc3StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex4");
            AttachSignal<AlarmStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex5");
            AttachSignal<Ssc2StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex7");
            AttachSignal<Ssc1StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex8");

            // The quality bit sits at sub-index 6 but is attached last, so the attach order
            // doesn't follow the sub-index order.
            AttachSignal<QualityBitStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex6");
        }

        /// <inheritdoc/>
        protected override void AttachCommands()
        {
            // The base commands are attached first, then the commands specific to this variant.
            base.AttachCommands();

            // None of the four reset commands gets a variable id, so whatever the command builder
            // does without one applies to them.
            AttachCommand<DeviceResetCommand>();
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();

            // The preset command is written through V_LorsavoCommand. The preset value itself is
            // a separate parameter on V_PresetSettings.
            AttachCommand<PresetPositionCommand>()
                .WithVariableId("V_LorsavoCommand");
            // Also attached without a variable id.
            AttachCommand<WorkingDistanceHistoryResetCommand>();
        }

        /// <inheritdoc/>
        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The SSC1 parameters share variables in pairs: both set points use V_SSC1Param,
            // polarity and switch mode use V_SSC1Config, and both hysteresis widths use
            // V_SSCHysteresis. No sub-index is set for any of them.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1PolarityParameter>()
                .WithVariableId("V_SSC1Config");
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithVariableId("V_SSC1Config");
            // V_SSCHysteresis is shared by the SSC1, SSC2 and SSC3 hysteresis width parameters.
            AttachParameter<Ssc1HysteresisSp1WidthParameter>()
                .WithVariableId("V_SSCHysteresis");
            AttachParameter<Ssc1HysteresisSp2WidthParameter>()
                .WithVariableId("V_SSCHysteresis");

            AttachParameter<Ssc2CountingDirectionParameter>()
                .WithVariableId("V_SSC2Param");
            AttachParameter<Ssc2PolarityParameter>()
                .WithVariableId("V_SSC2Config");
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithVariableId("V_SSC2Config");
            // This is the only hysteresis parameter given an explicit sub-index (11) on the shared
            // V_SSCHysteresis variable. Changing that number points it at a different slot of that
            // variable.
            AttachParameter<Ssc2HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis")
                .WithSubIndex(11);

            AttachParameter<Ssc3PolarityParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3SwitchModeParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis");
            // No variable id is given here, so the builder's own handling applies. The same goes
            // for the interpolator factor and periods, the scale outer diameter and the
            // eccentricity mode.
            AttachParameter<SpeedFilterSelectionParameter>();

            AttachParameter<InterpolatorDirectionParameter>()
                .WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorStepsPerRevolutionParameter>()
                .WithVariableId("V_Interpolation");
            // Besides the display format of three decimals, no variable id is set for this
            // parameter.
            AttachParameter<InterpolatorFactorFloatParameter>()
                .WithNumberFormat(Common.Utils.NumberFormat.ThreeDecimal);
            AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();

            // Boot cycles and operation time are bound to their own separate variables.
            AttachParameter<BootCyclesLifeTimeParameter>()
                .WithVariableId("V_BootCycles");
            AttachParameter<OperationTimeLifeTimeParameter>()
                .WithVariableId("V_OperationTime");

            // This is the value that PresetPositionCommand relies on. It must be written through
            // V_PresetSettings before the command is sent via V_LorsavoCommand.
            AttachParameter<PresetPositionParameter>()
                .WithVariableId("V_PresetSettings");
            AttachParameter<PolesPerRevolutionParameter>()
                .WithVariableId("V_Scale");
            AttachParameter<ScaleOuterDiameterParameter>();

            // This replaces the parameter's state list with two raw codes on sub-index 1 of
            // V_ReferenceOutput. For example, a raw reading of 2 is shown as IndexPulse, and
            // choosing ZeroPulse writes 1.
            AttachParameter<ReferenceModeParameter>()
                .WithTitle("Mode")
                .WithVariableId("V_ReferenceOutput")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1, ReferenceModeParameter.States.ZeroPulse),
                    new DeviceState(2, ReferenceModeParameter.States.IndexPulse),
                });

            AttachParameter<EccentricityConcentrationModeParameter>();
        }

        /// <inheritdoc/>
        protected override void AttachValidators()
        {
            // Unlike the other hooks, this override doesn't call the base method, so the base
            // implementation of this hook never runs for this model. The IoddValidator is attached
            // with the arguments 1, 2 and 2.
            AttachValidator(new Common.SensorPlugin.DeviceLayer.DeviceModel.Validators.IoddValidator(1, 2, 2));
        }

        /// <summary>
        /// Maps raw output 1 function codes to states. 62 is R, and 100, 200 and 300 are SSC1, SSC2
        /// and SSC3. The codes 101, 102 and 103 are AL, Q and CM, so the list isn't in numeric
        /// order. A new list is built on each call, so no caller shares an instance.
        /// </summary>
        private static List<DeviceState> GetOutput1FunctionStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(62, OutputFunctionParameterBase.States.RState),
                new DeviceState(100, OutputFunctionParameterBase.States.Ssc1State),
                new DeviceState(200, OutputFunctionParameterBase.States.Ssc2State),
                new DeviceState(300, OutputFunctionParameterBase.States.Ssc3State),
                new DeviceState(101, OutputFunctionParameterBase.States.AlState),
                new DeviceState(102, OutputFunctionParameterBase.States.QState),
                new DeviceState(103, OutputFunctionParameterBase.States.CmState),
            };
        }

        /// <summary>
        /// Maps raw square-wave output circuit codes to states: 1 is HTL_TTL and 2 is TTL_RS422. A
        /// new list is built on each call.
        /// </summary>
        private static List<DeviceState> GetSquareWaveOutputCircuitStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(1, SquareWaveOutputCircuitParameter.States.HTL_TTL),
                new DeviceState(2, SquareWaveOutputCircuitParameter.States.TTL_RS422),
            };
        }
    }
}
