/*
 * Builds a fuller EBxxx device model on EBxxxDeviceModelBase. It adds eight model additions for
 * square-wave output, quality, a switching output and condition-monitoring features, seven
 * process-data signals, six commands, and parameters for the switching channels, interpolator,
 * filter and lifetime counters. Each Attach override runs the base version first and then appends
 * its own entries through builder chains. Many parameters are bound to a shared device variable,
 * so several entries map onto parts of the same variable. Two static helpers supply the
 * raw-value-to-state tables that the square-wave and switching-output additions receive when they
 * are constructed.
 */
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public sealed class EBxxxDeviceModel40003 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Forwards every dependency to the base constructor; the model adds no fields.
        /// </summary>
        public EBxxxDeviceModel40003(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // The array is typed explicitly as IDeviceModelAddition[] because its elements are of
            // different classes, and an implicitly typed array would find no common element type.
            // A new array and new additions are built on each call. The square-wave and S-output
            // additions take their state tables from the helpers at the end of the class.
            return new IDeviceModelAddition[]
            {
                new SquareWaveOutputAddition(false, false, GetSquareWaveOutputCircuitStates()),
                new QualityLongAddition(),
                new OutputSAddition(GetOutput1FunctionStates()),
                new AdditionalCmFunctionsAddition(),
                new DeviceTemperatureCmAddition(),
                new WorkingDistanceCmAddition(),
                new WorkingDistanceLimitAddition(),
                new SpeedCmAddition(),
            };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();

            // Speed and position come from sub-indexes 1 and 2, while the state signals are bound
            // out of order: SSC3 at 4, alarm at 5, SSC2 at 7 and SSC1 at 8.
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

            // The quality bit sits between them at sub-index 6.
            AttachSignal<QualityBitStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex6");
        }

        protected override void AttachCommands()
        {
            base.AttachCommands();

            // These four reset commands are attached with no builder settings, so they use
            // whatever their types carry by default.
            AttachCommand<DeviceResetCommand>();
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();
            // The preset is triggered through V_LorsavoCommand, while the preset value itself is
            // held in V_PresetSettings below.
            AttachCommand<PresetPositionCommand>()
                .WithVariableId("V_LorsavoCommand");
            // The working-distance history reset likewise gets no explicit variable id.
            AttachCommand<WorkingDistanceHistoryResetCommand>();
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // Both SSC1 set points are bound to V_SSC1Param, and polarity and switch mode are
            // bound to V_SSC1Config, so each pair shares one device variable.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1PolarityParameter>()
                .WithVariableId("V_SSC1Config");
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithVariableId("V_SSC1Config");
            // All hysteresis widths for SSC1, SSC2 and SSC3 share V_SSCHysteresis.
            AttachParameter<Ssc1HysteresisSp1WidthParameter>()
                .WithVariableId("V_SSCHysteresis");
            AttachParameter<Ssc1HysteresisSp2WidthParameter>()
                .WithVariableId("V_SSCHysteresis");

            // SSC2 gets a counting direction on V_SSC2Param and no set-point parameters in this
            // model.
            AttachParameter<Ssc2CountingDirectionParameter>()
                .WithVariableId("V_SSC2Param");
            AttachParameter<Ssc2PolarityParameter>()
                .WithVariableId("V_SSC2Config");
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithVariableId("V_SSC2Config");
            // Only this hysteresis entry sets a sub-index explicitly, 11, on the shared variable;
            // the other entries on V_SSCHysteresis set none in this class.
            AttachParameter<Ssc2HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis")
                .WithSubIndex(11);

            // SSC3 gets only polarity, switch mode and a hysteresis width; no set points are
            // attached for it.
            AttachParameter<Ssc3PolarityParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3SwitchModeParameter>()
                .WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3HysteresisWidthParameter>()
                .WithVariableId("V_SSCHysteresis");

            // Filter selection, interpolator factor and periods per revolution are attached
            // without a variable id, while interpolator direction and steps per revolution share
            // V_Interpolation.
            AttachParameter<SpeedFilterSelectionParameter>();
            AttachParameter<InterpolatorDirectionParameter>()
                .WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorStepsPerRevolutionParameter>()
                .WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorFactorFloatParameter>();
            AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();
            // Lifetime boot cycles and operation time each map to a variable of their own.
            AttachParameter<BootCyclesLifeTimeParameter>()
                .WithVariableId("V_BootCycles");
            AttachParameter<OperationTimeLifeTimeParameter>()
                .WithVariableId("V_OperationTime");

            AttachParameter<PresetPositionParameter>()
                .WithVariableId("V_PresetSettings");

            // Poles per revolution are bound to V_Scale.
            AttachParameter<PolesPerRevolutionParameter>()
                .WithVariableId("V_Scale");
        }

        /// <summary>
        /// Builds a new list on each call that pairs raw values of the output-1 function with
        /// states: 100, 200 and 300 select the SSC1, SSC2 and SSC3 states, and 101, 102 and 103
        /// select the AL, Q and CM states. A value of 200, for example, maps to Ssc2State.
        /// </summary>
        private static List<DeviceState> GetOutput1FunctionStates()
            => new List<DeviceState>
            {
                new DeviceState(100, OutputFunctionParameterBase.States.Ssc1State),
                new DeviceState(200, OutputFunctionParameterBase.States.Ssc2State),
                new DeviceState(300, OutputFunctionParameterBase.States.Ssc3State),
                new DeviceState(101, OutputFunctionParameterBase.States.AlState),
                new DeviceState(102, OutputFunctionParameterBase.States.QState),
                new DeviceState(103, OutputFunctionParameterBase.States.CmState)
            };

        /// <summary>
        /// Builds a new two-entry list for the square-wave output circuit, in which raw value 1
        /// maps to HTL_TTL and raw value 2 maps to TTL_RS422.
        /// </summary>
        private static List<DeviceState> GetSquareWaveOutputCircuitStates()
            => new List<DeviceState>
            {
                new DeviceState(1, SquareWaveOutputCircuitParameter.States.HTL_TTL),
                new DeviceState(2, SquareWaveOutputCircuitParameter.States.TTL_RS422)
            };
    }
}
