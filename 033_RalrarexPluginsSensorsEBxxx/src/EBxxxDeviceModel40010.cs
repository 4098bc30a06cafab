/*
 * Sets up a device model for the sensor plugin through the base model's override hooks, returning
 * its model additions and attaching its process-data signals, reset and preset commands, and
 * parameters bound to device variables. The Attach overrides each run the base implementation
 * before adding their own entries. One static helper supplies the output-function state table
 * passed to OutputSAddition. No fields are declared; the constructor hands every dependency to the
 * base.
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
    /// Sealed model whose members are fixed in code; next to EBxxxDeviceModel40009 it uses the
    /// float quality addition, adds a reference-output addition, drops output states 60 and 62, and
    /// binds only the pole-count scale parameter.
    /// </summary>
    public sealed class EBxxxDeviceModel40010 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Forwards all four dependencies unchanged to the base; there is nothing else to
        /// initialise.
        /// </summary>
        public EBxxxDeviceModel40010(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A fresh array is returned per call; the square-wave addition gets true and false and
            // no circuit-state table, and ReferenceOutputAddition appears here only.
            return new IDeviceModelAddition[]
            {
                new QualityFloatAddition(),
                new SquareWaveOutputAddition(true, false),
                new ReferenceOutputAddition(true),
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
            // Running the base first preserves its signals; skipping it would leave just the seven
            // bound here.
            base.AttachSignals();
            // Ids select process-data subindexes 1, 2, 4, 5, 6, 7 and 8, the same mapping as
            // EBxxxDeviceModel40009; subindex 3 has no signal here.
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
            // The base commands are kept by calling it before the variant-specific ones are added.
            base.AttachCommands();
            // These resets need no variable id, whereas the preset command is tied to
            // V_LorsavoCommand.
            AttachCommand<DeviceResetCommand>();
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();

            // The preset is triggered through V_LorsavoCommand, while its value is set by the
            // parameter bound to V_PresetSettings.
            AttachCommand<PresetPositionCommand>().WithVariableId("V_LorsavoCommand");
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // SSC1:
            AttachParameter<Ssc1SetPoint1Parameter>().WithVariableId("V_SSC1Param");
            // Set point 1 and set point 2 share V_SSC1Param, and the next two share V_SSC1Config,
            // so each pair lives on one device variable.
            AttachParameter<Ssc1SetPoint2Parameter>().WithVariableId("V_SSC1Param");
            AttachParameter<Ssc1PolarityParameter>().WithVariableId("V_SSC1Config");
            AttachParameter<Ssc1SwitchModeParameter>().WithVariableId("V_SSC1Config");
            // Four parameters name V_SSCHysteresis: these two SSC1 widths plus the SSC2 and SSC3
            // widths further down.
            AttachParameter<Ssc1HysteresisSp1WidthParameter>().WithVariableId("V_SSCHysteresis");
            AttachParameter<Ssc1HysteresisSp2WidthParameter>().WithVariableId("V_SSCHysteresis");
            
            // SSC2:
            AttachParameter<Ssc2CountingDirectionParameter>().WithVariableId("V_SSC2Param");
            AttachParameter<Ssc2PolarityParameter>().WithVariableId("V_SSC2Config");
            AttachParameter<Ssc2SwitchModeParameter>().WithVariableId("V_SSC2Config");
            // Of the four on V_SSCHysteresis, only this one is given a subindex, 11.
            AttachParameter<Ssc2HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis").WithSubIndex(11);

            
            // SSC3:
            AttachParameter<Ssc3PolarityParameter>().WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3SwitchModeParameter>().WithVariableId("V_SSC3Config");
            AttachParameter<Ssc3HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis");
            
            // No variable id is given here, nor for the interpolator factor and periods
            // parameters.
            AttachParameter<SpeedFilterSelectionParameter>();

            // Direction and steps per revolution are both bound to V_Interpolation.
            AttachParameter<InterpolatorDirectionParameter>().WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorStepsPerRevolutionParameter>().WithVariableId("V_Interpolation");
            AttachParameter<InterpolatorFactorFloatParameter>();
            AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();

            // The two lifetime counters are each bound to their own variable.
            AttachParameter<BootCyclesLifeTimeParameter>().WithVariableId("V_BootCycles");
            AttachParameter<OperationTimeLifeTimeParameter>().WithVariableId("V_OperationTime");

            AttachParameter<PresetPositionParameter>().WithVariableId("V_PresetSettings");

            // The last parameter attached; this model has no nominal pole pitch or reference mark
            // parameter.
            AttachParameter<PolesPerRevolutionParameter>().WithVariableId("V_Scale");
        }

        /// <summary>
        /// Six code-to-state pairs, for example 103 with CmState; unlike the EBxxxDeviceModel40009
        /// table it has no entries for codes 60 and 62.
        /// </summary>
        private static List<DeviceState> GetOutput1FunctionStates()
        {
            return new List<DeviceState>()
            {
                new DeviceState(100, OutputFunctionParameterBase.States.Ssc1State),
                new DeviceState(200, OutputFunctionParameterBase.States.Ssc2State),
                new DeviceState(300, OutputFunctionParameterBase.States.Ssc3State),
                new DeviceState(101, OutputFunctionParameterBase.States.AlState),
                new DeviceState(102, OutputFunctionParameterBase.States.QState),
                new DeviceState(103, OutputFunctionParameterBase.States.CmState)
            };
        }
    }
}
