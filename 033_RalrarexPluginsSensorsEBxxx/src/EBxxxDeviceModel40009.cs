/*
 * Configures a device model for the sensor plugin by overriding the base model's hooks: the model
 * additions, the process-data signals, the reset and preset commands, and the parameters with the
 * device variables they bind to. Each of the three Attach overrides calls its base implementation
 * first and then adds its own entries, so what the base attaches stays in place. The two private
 * helpers build the state tables handed to the square-wave and output additions in
 * CreateModelAdditions. The class keeps no fields; all dependencies go straight to the base
 * constructor.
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
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    /// <summary>
    /// Sealed model whose members are fixed in code; compared with EBxxxDeviceModel40010 it uses
    /// the long quality addition, gives the square-wave addition a circuit-state table, has no
    /// reference-output addition, adds output states 60 and 62, and attaches two more scale
    /// parameters.
    /// </summary>
    public sealed class EBxxxDeviceModel40009 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Only forwards the four dependencies unchanged to the base model.
        /// </summary>
        public EBxxxDeviceModel40009(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Builds a new array on each call, and the two helper lists are also rebuilt each time, so
        /// no list instance is shared between calls.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            return new IDeviceModelAddition[]
            {
                new QualityLongAddition(),
                new SquareWaveOutputAddition(true, true, GetSquareWaveOutputCircuitStates()),
                new OutputSAddition(GetOutput1FunctionStates(), true),
                new AdditionalCmFunctionsAddition(),
                new DeviceTemperatureCmAddition(true),
                new WorkingDistanceCmAddition(),
                new WorkingDistanceLimitAddition(),
                new SpeedCmAddition()
            };
        }

        protected override void AttachSignals()
        {
            // Calling the base first keeps the signals it attaches; without this call only the
            // seven below would be bound.
            base.AttachSignals();
            // Each signal is bound by id to one subindex of the incoming process data; this
            // override uses subindexes 1, 2, 4, 5, 6, 7 and 8 and binds nothing to subindex 3.
            AttachSignal<SpeedValueSignal>().WithId("PI_ProcessDataIn_SubIndex1");
            AttachSignal<PositionValueSignal>().WithId("PI_ProcessDataIn_SubIndex2");
            AttachSignal<Ssc3StateSignal>().WithId("PI_ProcessDataIn_SubIndex4");
            AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex5");
            AttachSignal<Ssc2StateSignal>().WithId("PI_ProcessDataIn_SubIndex7");
            AttachSignal<Ssc1StateSignal>().WithId("PI_ProcessDataIn_SubIndex8");
            AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex6");
        }

        protected override void AttachCommands()
        {
            base.AttachCommands();
            // The four reset commands are attached with no variable id, unlike the preset command
            // below.
            AttachCommand<DeviceResetCommand>();
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();

            // The preset is triggered through V_LorsavoCommand. The preset value itself is a
            // separate parameter bound to V_PresetSettings below.
            AttachCommand<PresetPositionCommand>().WithVariableId("V_LorsavoCommand");
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // SSC1:
            AttachParameter<Ssc1SetPoint1Parameter>().WithVariableId("V_SSC1Param");
            // Both set points name V_SSC1Param, so two parameters sit on one device variable; the
            // polarity and switch-mode pairs share V_SSC1Config the same way.
            AttachParameter<Ssc1SetPoint2Parameter>().WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1PolarityParameter>().WithVariableId("V_SSC1Config");
            AttachParameter<Ssc1SwitchModeParameter>().WithVariableId("V_SSC1Config");
            // V_SSCHysteresis is shared by four parameters across all three switching channels:
            // both SSC1 widths, the SSC2 width and the SSC3 width.
            AttachParameter<Ssc1HysteresisSp1WidthParameter>().WithVariableId("V_SSCHysteresis");
            AttachParameter<Ssc1HysteresisSp2WidthParameter>().WithVariableId("V_SSCHysteresis");
            
            // SSC2:
            AttachParameter<Ssc2CountingDirectionParameter>().WithVariableId("V_SSC2Param");
            AttachParameter<Ssc2PolarityParameter>().WithVariableId("V_SSC2Config");
            AttachParameter<Ssc2SwitchModeParameter>().WithVariableId("V_SSC2Config");
            // This is the only parameter on V_SSCHysteresis given an explicit subindex, 11; the
            // other three on that variable are attached without one.
            AttachParameter<Ssc2HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis").WithSubIndex(11);
            
            // SSC3:
            AttachParameter<Ssc3PolarityParameter>().WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3SwitchModeParameter>().WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis");
            
            // Attached with no variable id, like the interpolator factor and periods parameters
            // and the last two scale parameters.
            AttachParameter<SpeedFilterSelectionParameter>();

            // Direction and steps per revolution both name V_Interpolation.
            AttachParameter<InterpolatorDirectionParameter>().WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorStepsPerRevolutionParameter>().WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorFactorFloatParameter>();
            AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();

            AttachParameter<BootCyclesLifeTimeParameter>().WithVariableId("V_BootCycles");; 
            
            AttachParameter<OperationTimeLifeTimeParameter>().WithVariableId("V_OperationTime");
            AttachParameter<PresetPositionParameter>().WithVariableId("V_PresetSettings");
            
            // Only the pole count is tied to V_Scale; the nominal pole pitch and reference mark
            // parameters below get no variable id.
            AttachParameter<PolesPerRevolutionParameter>().WithVariableId("V_Scale");
            AttachParameter<ScaleNominalPolePitchParameter>();
            AttachParameter<ScaleReferenceMarkParameter>();
        }

        /// <summary>
        /// Pairs each numeric code with an output-function state, for example code 200 with
        /// Ssc2State; eight entries, including 60 for AState and 62 for RState, which the
        /// EBxxxDeviceModel40010 list leaves out.
        /// </summary>
        private static List<DeviceState> GetOutput1FunctionStates()
        {
            return new List<DeviceState>()
            {
                new DeviceState(60, OutputFunctionParameterBase.States.AState),
                new DeviceState(62, OutputFunctionParameterBase.States.RState),
                new DeviceState(100, OutputFunctionParameterBase.States.Ssc1State),
                new DeviceState(200, OutputFunctionParameterBase.States.Ssc2State),
                new DeviceState(300, OutputFunctionParameterBase.States.Ssc3State),
                new DeviceState(101, OutputFunctionParameterBase.States.AlState),
                new DeviceState(102, OutputFunctionParameterBase.States.QState),
                new DeviceState(103, OutputFunctionParameterBase.States.CmState)
            };
        }
        
        /// <summary>
        /// Two-entry table for SquareWaveOutputAddition: code 1 pairs with HTL_TTL and code 2 with
        /// TTL_RS422.
        /// </summary>
        private static List<DeviceState> GetSquareWaveOutputCircuitStates()
        {
            return new List<DeviceState>()
            {
                new DeviceState(1, SquareWaveOutputCircuitParameter.States.HTL_TTL),
                new DeviceState(2, SquareWaveOutputCircuitParameter.States.TTL_RS422)
            };
        }
    }
}
