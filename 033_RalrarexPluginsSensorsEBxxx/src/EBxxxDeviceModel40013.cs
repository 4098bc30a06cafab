/*
 * Builds the device model for one sensor variant by overriding the base class's setup hooks. It
 * supplies the model additions, binds process-data signals to their input IDs, registers commands
 * and parameters against device variable IDs, and attaches a single validator. Signals, commands
 * and parameters call their base versions first and then add variant-specific entries. Model
 * additions and validators replace the base versions outright. Three static helpers build the
 * raw-value-to-state tables that some additions receive as constructor arguments.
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

namespace Ralrarex.Plugins.Sensors.EBxxx;

/// <summary>
/// Sealed model for a single sensor variant. All of its behaviour comes from the overrides below,
/// layered on the base class.
/// </summary>
public sealed class EBxxxDeviceModel40013 : EBxxxDeviceModelBase
{
    /// <summary>
    /// Adds no state of its own and forwards every dependency unchanged to the base constructor.
    /// </summary>
    public EBxxxDeviceModel40013(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Does not call the base version, so the list returned here is the complete set of additions
    /// for this model. A new array is built on each call.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Three additions get their state tables from the static helpers at the end of the class.
        // The boolean flags separate the square-wave output, which is primary and available over
        // RS422, from the reference output, which is not available over RS422.
        return
        [
            new SquareWaveOutputAddition(primary: true, overRs422Available: true, GetSquareWaveOutputCircuitStates()),
            new QualityLongAddition(),
            new LedAddition(),
            new ReferenceOutputAddition(overRs422Available: false, GetReferenceModeStates()),
            new OutputSAddition(GetOutput1FunctionStates(), protocolEditorVisible: false),
            new AdditionalCmFunctionsAddition(),
            new DeviceTemperatureCmAddition(protocolEditorVisible: false),
            new WorkingDistanceCmAddition(),
            new WorkingDistanceLimitAddition(),
            new SpeedCmAddition()
        ];
    }

    protected override void AttachSignals()
    {
        // The base signals are attached first, and this variant's process-data signals are added
        // after them.
        base.AttachSignals();
        // Each ID names a subindex of the incoming process data. The subindex in the ID, not the
        // call order, decides which field feeds the signal.
        AttachSignal<SpeedValueSignal>().WithId("PI_ProcessDataIn_SubIndex1");
        AttachSignal<PositionValueSignal>().WithId("PI_ProcessDataIn_SubIndex2");
        AttachSignal<Ssc3StateSignal>().WithId("PI_ProcessDataIn_SubIndex4");
        AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex5");
        AttachSignal<Ssc2StateSignal>().WithId("PI_ProcessDataIn_SubIndex7");
        AttachSignal<Ssc1StateSignal>().WithId("PI_ProcessDataIn_SubIndex8");
        // The quality bit is attached last even though its subindex is 6. Reordering these calls
        // leaves each signal's mapping unchanged.
        AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex6");
    }

    protected override void AttachCommands()
    {
        base.AttachCommands();
        // These four reset commands use no explicit variable ID, so they keep whatever the builder
        // assigns by default.
        AttachCommand<DeviceResetCommand>();
        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();
        // The preset command writes through the V_LorsavoCommand variable rather than a dedicated
        // command variable.
        AttachCommand<PresetPositionCommand>().WithVariableId("V_LorsavoCommand");
        AttachCommand<WorkingDistanceHistoryResetCommand>();
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        // Several parameters share one variable ID. Both SSC1 set points map to V_SSC1Param, and
        // polarity and switch mode share each SSCn config variable. Moving one of them to another
        // ID separates it from its partner.
        AttachParameter<Ssc1SetPoint1Parameter>().WithVariableId("V_SSC1Param");
        AttachParameter<Ssc1SetPoint2Parameter>().WithVariableId("V_SSC1Param");
        AttachParameter<Ssc1PolarityParameter>().WithVariableId("V_SSC1Config");
        AttachParameter<Ssc1SwitchModeParameter>().WithVariableId("V_SSC1Config");
        AttachParameter<Ssc1HysteresisSp1WidthParameter>().WithVariableId("V_SSCHysteresis");
        AttachParameter<Ssc1HysteresisSp2WidthParameter>().WithVariableId("V_SSCHysteresis");
        AttachParameter<Ssc2CountingDirectionParameter>().WithVariableId("V_SSC2Param");
        AttachParameter<Ssc2PolarityParameter>().WithVariableId("V_SSC2Config");
        AttachParameter<Ssc2SwitchModeParameter>().WithVariableId("V_SSC2Config");
        // Four hysteresis widths share V_SSCHysteresis, and only the SSC2 width is given an
        // explicit subindex, 11. The other three keep the subindex their builder supplies.
        AttachParameter<Ssc2HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis").WithSubIndex(11);
        AttachParameter<Ssc3PolarityParameter>().WithVariableId("V_SSC3Config");
        AttachParameter<Ssc3SwitchModeParameter>().WithVariableId("V_SSC3Config");
        AttachParameter<Ssc3HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis");
        // Parameters without WithVariableId, such as this one and the scale diameter and
        // eccentricity mode below, keep the builder's default variable binding.
        AttachParameter<SpeedFilterSelectionParameter>();
        AttachParameter<InterpolatorDirectionParameter>().WithVariableId("V_Interpolation");
        AttachParameter<InterpolatorStepsPerRevolutionParameter>().WithVariableId("V_Interpolation");
        // Only the display format is set here: the factor is shown with three decimal places.
        AttachParameter<InterpolatorFactorFloatParameter>().WithNumberFormat(NumberFormat.ThreeDecimal);
        AttachParameter<InterpolatorPeriodsPerRevolutionParameter>();
        AttachParameter<BootCyclesLifeTimeParameter>().WithVariableId("V_BootCycles");
        AttachParameter<OperationTimeLifeTimeParameter>().WithVariableId("V_OperationTime");
        AttachParameter<PresetPositionParameter>().WithVariableId("V_PresetSettings");
        AttachParameter<PolesPerRevolutionParameter>().WithVariableId("V_Scale");
        AttachParameter<ScaleOuterDiameterParameter>();
        AttachParameter<EccentricityConcentrationModeParameter>();
    }

    protected override void AttachValidators()
    {
        // The base validators are not called, so this IoddValidator is the only validator attached
        // by this model.
        AttachValidator(new IoddValidator(1, 2, 2));
    }

    /// <summary>
    /// Maps raw output-function values to states, with a null third argument throughout. The three
    /// switching channels use 100, 200 and 300, while alarm, quality and CM use 101, 102 and 103. A
    /// device value of 200 therefore resolves to Ssc2State.
    /// </summary>
    private static List<DeviceState> GetOutput1FunctionStates()
    {
        return [
            new(100L, OutputFunctionParameterBase.States.Ssc1State, null),
            new(200L, OutputFunctionParameterBase.States.Ssc2State, null),
            new(300L, OutputFunctionParameterBase.States.Ssc3State, null),
            new(101L, OutputFunctionParameterBase.States.AlState, null),
            new(102L, OutputFunctionParameterBase.States.QState, null),
            new(103L, OutputFunctionParameterBase.States.CmState, null)
        ];
    }

    /// <summary>
    /// Two circuit options, with 1 for HTL/TTL and 2 for TTL/RS422. This table is passed to the
    /// primary square-wave output addition.
    /// </summary>
    private static List<DeviceState> GetSquareWaveOutputCircuitStates()
    {
        return [
            new(1L, SquareWaveOutputCircuitParameter.States.HTL_TTL, null),
            new(2L, SquareWaveOutputCircuitParameter.States.TTL_RS422, null)
        ];
    }

    /// <summary>
    /// Reference-mode table passed to the reference output addition. A value of 1 selects the zero
    /// pulse and 2 selects the index pulse.
    /// </summary>
    private static List<DeviceState> GetReferenceModeStates()
    {
        return [
            new(1L, ReferenceModeParameter.States.ZeroPulse, null),
            new(2L, ReferenceModeParameter.States.IndexPulse, null)
        ];
    }
}
