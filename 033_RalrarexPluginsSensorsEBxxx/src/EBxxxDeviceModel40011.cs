/*
 * Builds the device model for one EBxxx variant by overriding the hooks of EBxxxDeviceModelBase.
 * It supplies the model additions, binds process-data signals to input sub-index ids, and
 * registers reset and preset commands. It maps parameters onto device variable ids and sets the
 * validator. Every override except AttachValidators calls its base version first, so shared items
 * are attached before this variant's own ones. Two static helpers build the tables of device codes
 * and states that are passed into the output additions.
 */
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.EBxxx;

/// <summary>
/// Sealed variant class; everything that sets it apart from its siblings sits in the overrides
/// below, not in fields or state.
/// </summary>
public sealed class EBxxxDeviceModel40011 : EBxxxDeviceModelBase
{
    /// <summary>
    /// Passes all dependencies to the base class unchanged and does no setup of its own.
    /// </summary>
    public EBxxxDeviceModel40011(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Returns a new array on each call. The two state tables are built by the static helpers at
    /// that moment, so each addition gets its own list. The boolean arguments are passed as
    /// literals, exactly as written.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new SquareWaveOutputAddition(true, true, GetSquareWaveOutputCircuitStates()),
            new QualityLongAddition(),
            new LedAddition(),
            new OutputSAddition(GetOutput1FunctionStates()),
            new AdditionalCmFunctionsAddition(),
            new DeviceTemperatureCmAddition(false),
            new WorkingDistanceCmAddition(),
            new WorkingDistanceLimitAddition(),
            new SpeedCmAddition(),
        };
    }

    protected override void AttachSignals()
    {
        // The base signals are attached first, and the variant's process-data signals are added on
        // top of them.
        base.AttachSignals();

        // Each signal is tied to its process-data input by the sub-index in its id, not by its
        // place in this list. For example, the quality bit is attached last but reads sub-index 6.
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
        // The base commands come first; the reset commands below are then attached with their
        // default wiring.
        base.AttachCommands();
        AttachCommand<DeviceResetCommand>();

        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        // Only the preset command is bound to an explicit variable id. It works together with
        // PresetPositionParameter, which is mapped to V_PresetSettings further down.
        AttachCommand<PresetPositionCommand>().WithVariableId("V_LorsavoCommand");

        AttachCommand<WorkingDistanceHistoryResetCommand>();
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        // Several parameters share one variable id. Both SSC1 set points use V_SSC1Param, and
        // polarity and switch mode use each channel's Config variable, so they map onto the same
        // device variable. Parameters attached without WithVariableId keep whatever default their
        // builder provides.
        AttachParameter<Ssc1SetPoint1Parameter>().WithVariableId("V_SSC1Param");
        AttachParameter<Ssc1SetPoint2Parameter>().WithVariableId("V_SSC1Param");
        AttachParameter<Ssc1PolarityParameter>().WithVariableId("V_SSC1Config");
        AttachParameter<Ssc1SwitchModeParameter>().WithVariableId("V_SSC1Config");
        AttachParameter<Ssc1HysteresisSp1WidthParameter>().WithVariableId("V_SSCHysteresis");
        AttachParameter<Ssc1HysteresisSp2WidthParameter>().WithVariableId("V_SSCHysteresis");
        AttachParameter<Ssc2CountingDirectionParameter>().WithVariableId("V_SSC2Param");
        AttachParameter<Ssc2PolarityParameter>().WithVariableId("V_SSC2Config");
        AttachParameter<Ssc2SwitchModeParameter>().WithVariableId("V_SSC2Config");
        // Among the three parameters on V_SSCHysteresis, this one alone is given an explicit
        // sub-index (11). The SSC1 and SSC3 hysteresis parameters rely on their builders'
        // defaults.
        AttachParameter<Ssc2HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis").WithSubIndex(11);
        AttachParameter<Ssc3PolarityParameter>().WithVariableId("V_SSC3Config");
        AttachParameter<Ssc3SwitchModeParameter>().WithVariableId("V_SSC3Config");
        AttachParameter<Ssc3HysteresisWidthParameter>().WithVariableId("V_SSCHysteresis");
        AttachParameter<SpeedFilterSelectionParameter>();
        AttachParameter<InterpolatorDirectionParameter>().WithVariableId("V_Interpolation");
        AttachParameter<InterpolatorStepsPerRevolutionParameter>().WithVariableId("V_Interpolation");
        // Display formatting is set here instead of a variable id, so the interpolator factor is
        // shown with one to three decimals.
        AttachParameter<InterpolatorFactorFloatParameter>().WithNumberFormat(NumberFormat.OneToThreeDecimal);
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
        // Unlike the other overrides, this one does not call its base version. The arguments are
        // passed through as literals.
        AttachValidator(new IoddValidator(1, 2, 2));
    }

    /// <summary>
    /// Maps the raw code of the output function to its logical state for OutputSAddition. The codes
    /// are not contiguous; for example, a device value of 200 selects Ssc2State and 101 selects
    /// AlState.
    /// </summary>
    private static List<DeviceState> GetOutput1FunctionStates()
    {
        return new List<DeviceState>
        {
            new(60, OutputFunctionParameterBase.States.EncoderSquareChannelA),
            new(100, OutputFunctionParameterBase.States.Ssc1State),
            new(200, OutputFunctionParameterBase.States.Ssc2State),
            new(300, OutputFunctionParameterBase.States.Ssc3State),
            new(101, OutputFunctionParameterBase.States.AlState),
            new(102, OutputFunctionParameterBase.States.QState),
            new(103, OutputFunctionParameterBase.States.CmState),
        };
    }

    /// <summary>
    /// Maps the two square-wave circuit codes, 1 and 2, to their states for
    /// SquareWaveOutputAddition.
    /// </summary>
    private static List<DeviceState> GetSquareWaveOutputCircuitStates()
    {
        return new List<DeviceState>
        {
            new(1, SquareWaveOutputCircuitParameter.States.HTL_TTL),
            new(2, SquareWaveOutputCircuitParameter.States.TTL_RS422),
        };
    }
}
