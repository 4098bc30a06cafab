/*
 * Defines one EBxxx device model variant as a set of overrides on EBxxxDeviceModelBase. Each
 * Attach override first lets the base class attach its members, then adds the signals, commands
 * and parameters for this variant. Signals and parameters are bound to device identifiers through
 * the fluent builder each Attach call returns. The model additions get lookup tables that pair raw
 * device values with named states. The three static helpers build those tables fresh on each call,
 * so instances of this model share no list.
 */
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using ReferenceLengthParameter = Ralrarex.Plugins.Sensors.EBxxx.Parameter.ReferenceLengthParameter;
using ReferenceModeParameter = Ralrarex.Plugins.Sensors.EBxxx.Parameter.ReferenceModeParameter;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    /// <summary>
    /// Being sealed, this variant's behaviour lives only in these overrides, and another variant
    /// needs its own subclass of the base.
    /// </summary>
    public sealed class EBxxxDeviceModel40007 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Holds no state of its own: all four dependencies go straight to the base constructor.
        /// </summary>
        public EBxxxDeviceModel40007(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }

        /// <summary>
        /// Builds a new array on each call, and each addition that takes states gets its own newly
        /// built list from the helpers below. The false arguments to the reference output and
        /// device temperature additions are fixed for this variant.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
        {
            new LedAddition(),
            new ReferenceOutputAddition(
                false,
                GetReferenceModeStates(),
                GetReferenceLengthStates()),
            new QualityLongAddition(),
            new OutputSAddition(
                GetOutput1FunctionStates()),
            new AdditionalCmFunctionsAddition(),
            new DeviceTemperatureCmAddition(
                false),
            new WorkingDistanceCmAddition(),
            new WorkingDistanceLimitAddition(),
            new SpeedCmAddition(),
        };

        protected override void AttachSignals()
        {
            // The base signals are attached before this variant's own, so the calls below add to
            // the base set rather than replace it.
            base.AttachSignals();
            // Each WithId ties a signal to one process-data subindex. The calls are not in
            // subindex order: subindex 6 for the quality bit is bound last, after 7 and 8. When
            // editing, match entries by ID, not by their position in this method.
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
            AttachSignal<QualityBitStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex6");
        }

        protected override void AttachCommands()
        {
            base.AttachCommands();
            // The four reset commands are attached with no variable ID set here.
            AttachCommand<DeviceResetCommand>();
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();
            // PresetPositionCommand is the only command in this method given an explicit variable
            // ID.
            AttachCommand<PresetPositionCommand>()
                .WithVariableId("V_LorsavoCommand");
            AttachCommand<WorkingDistanceHistoryResetCommand>();
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();
            // Several parameters share one variable ID. Both SSC1 set points use V_SSC1Param, and
            // polarity and switch mode both use V_SSC1Config, so each pair is bound to the same
            // device variable. Changing one ID without its partner would split them.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1PolarityParameter>()
                .WithVariableId("V_SSC1Config");
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithVariableId("V_SSC1Config");
            // V_SSCHysteresis is shared by the hysteresis widths of all three SSC channels: both
            // SSC1 widths here, SSC2 below and SSC3 after it.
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
            // Of the parameters bound to the shared hysteresis variable, only the SSC2 width sets
            // an explicit subindex (11); the others set none.
            AttachParameter<Ssc2HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis")
                .WithSubIndex(11);
            
            AttachParameter<Ssc3PolarityParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3SwitchModeParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis");
            
            // This parameter has no variable ID set here, unlike most others in this method, and
            // so do the interpolator factor and periods and the last two scale parameters.
            AttachParameter<SpeedFilterSelectionParameter>();
            
            AttachParameter<InterpolatorDirectionParameter>()
                .WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorStepsPerRevolutionParameter>()
                .WithVariableId("V_Interpolation");
            // This is the only parameter here given a number format: values are shown with three
            // decimal places.
            AttachParameter<InterpolatorFactorFloatParameter>()
                .WithNumberFormat(NumberFormat.ThreeDecimal);
            AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();
            
            AttachParameter<BootCyclesLifeTimeParameter>()
                .WithVariableId("V_BootCycles");
            AttachParameter<OperationTimeLifeTimeParameter>()
                .WithVariableId("V_OperationTime");
            AttachParameter<PresetPositionParameter>()
                .WithVariableId("V_PresetSettings");
            AttachParameter<PolesPerRevolutionParameter>()
                .WithVariableId("V_Scale");
            AttachParameter<ScaleOuterDiameterParameter>();
            AttachParameter<EccentricityConcentrationModeParameter>();
        }

        /// <summary>
        /// Unlike the other Attach overrides, this one does not call the base version before
        /// attaching its validator.
        /// </summary>
        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 2, 2));
        }

        /// <summary>
        /// Maps raw output function values to named states for OutputSAddition. Entries are listed
        /// by state, not by value. For example, 62 for RState comes first, and 300 for Ssc3State
        /// sits before 101 for AlState. Values 100, 200 and 300 step by channel, while 101 to 103
        /// are the alarm, quality and CM states.
        /// </summary>
        private static List<DeviceState> GetOutput1FunctionStates()
        {
            return new List<DeviceState>()
            {
                new(62, OutputFunctionParameterBase.States.RState),
                new(100, OutputFunctionParameterBase.States.Ssc1State),
                new(200, OutputFunctionParameterBase.States.Ssc2State),
                new(300, OutputFunctionParameterBase.States.Ssc3State),
                new(101, OutputFunctionParameterBase.States.AlState),
                new(102, OutputFunctionParameterBase.States.QState),
                new(103, OutputFunctionParameterBase.States.CmState),
            };
        }

        /// <summary>
        /// Gives the reference output addition its raw reference mode values: 1 means zero pulse
        /// and 2 means index pulse. No entry is defined for 0.
        /// </summary>
        private static List<DeviceState> GetReferenceModeStates()
        {
            return new List<DeviceState>()
            {
                new(1, ReferenceModeParameter.States.ZeroPulse),
                new(2, ReferenceModeParameter.States.IndexPulse),
            };
        }

        /// <summary>
        /// Reference length values start at 0, unlike the mode values above: 0 is 90 degrees, 1 is
        /// 180 and 2 is 360.
        /// </summary>
        private static List<DeviceState> GetReferenceLengthStates()
        {
            return new List<DeviceState>()
            {
                new(0, ReferenceLengthParameter.States.Degree90),
                new(1, ReferenceLengthParameter.States.Degree180),
                new(2, ReferenceLengthParameter.States.Degree360),
            };
        }
    }
}
