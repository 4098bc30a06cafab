/*
 * Builds the device model for a distance sensor with two switching channels, SSC1 and SSC2, by
 * filling in the base class's Attach hooks. It registers process-data signals, reset and teach
 * commands, parameter groups and one validator. The signals and the four set-point parameters
 * share one unit and factor, so measured distances and set points are shown on the same scale.
 * Many parameters get overwriting state lists that map raw device values to named states. SSC1 and
 * SSC2 read the same variable IDs at different sub-indices.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx;

public abstract class OT200DeviceModelBase : OTxxxDeviceModelBase
{
    /// <summary>
    /// Scaling passed to the measurement signal and to all four set-point parameters. Changing it
    /// rescales readings and set points together. If the builder multiplies by it, a raw value of
    /// 1234 reads as 123.4 mm.
    /// </summary>
    private const double DistanceFactor = 0.1;

    /// <summary>
    /// Holds no state of its own; every dependency goes straight to the base class.
    /// </summary>
    protected OT200DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Binds each state signal to a process-data sub-index by ID: SSC1, SSC2, quality and alarm
    /// take input sub-indices 3 to 6, and the transmitter signal takes output sub-index 8. The
    /// measurement and scale signals get no explicit ID here.
    /// </summary>
    protected override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(DistanceFactor);

        AttachSignal<ScaleSignal>()
            .WithTitle("Scale");

        AttachSignal<Ssc1StateSignal>()
            .WithId("PI_ProcessDataIn_SubIndex3");

        AttachSignal<Ssc2StateSignal>()
            .WithId("PI_ProcessDataIn_SubIndex4");

        AttachSignal<QualityBitStateSignal>()
            .WithId("PI_ProcessDataIn_SubIndex5")
            .WithTitle("Uncertainty flag");

        AttachSignal<AlarmStateSignal>()
            .WithId("PI_ProcessDataIn_SubIndex6");

        AttachSignal<TransmitterPdoSignal>()
            .WithId("PO_ProcessDataOut_SubIndex8");
    }

    /// <summary>
    /// Attaches three reset commands, six teach commands, apply and cancel teach, and a
    /// teach-window command.
    /// </summary>
    protected override void AttachCommands()
    {
        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        // Two static set-point teaches, then the four teach-point commands, one for each
        // combination of set point 1 or 2 and teach point 1 or 2.
        AttachCommand<StaticTeachSetPoint1Command>();
        AttachCommand<StaticTeachSetPoint2Command>();
        AttachCommand<TeachSp1Tp1Command>();
        AttachCommand<TeachSp1Tp2Command>();
        AttachCommand<TeachSp2Tp1Command>();
        AttachCommand<TeachSp2Tp2Command>();

        AttachCommand<ApplyTeachCommand>();
        AttachCommand<CancelTeachCommand>();

        // Links the teach-window command to the four SSC set-point parameters and the teach state.
        // All five are attached in DefineSsc1Configuration, DefineSsc2Configuration and
        // DefineTeachConfiguration, so removing one of those calls leaves this link without its
        // parameter.
        AttachCommand<TeachWindowCommand>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>()
            .WithDependentParameter<TeachStateParameter>();
    }

    /// <summary>
    /// Each Define method attaches one group of parameters, and together these calls define the
    /// model's whole parameter set.
    /// </summary>
    protected override void AttachParameters()
    {
        DefineMdcParameters();
        DefineSsc1Configuration();
        DefineSsc2Configuration();
        DefineTeachConfiguration();
        DefineSignalProcessingParameters();
        DefineDigitalInputOutputParameters();
        DefineLocalUserInterfaceParameters();
        DefineUncertaintyParameters();
        DefineDiagnosisParameter();
    }

    /// <summary>
    /// Attaches a single validator, built with version numbers 1, 0 and 0; what it checks is
    /// defined in IoddValidator.
    /// </summary>
    protected override void AttachValidators()
    {
        AttachValidator(new IoddValidator(
            major: 1,
            minor: 0,
            patch: 0)
        );
    }

    private void DefineMdcParameters()
    {
        AttachParameter<MdcMinRangeParameter>();
        AttachParameter<MdcMaxRangeParameter>();

        // Maps raw unit code 1010 to Meter and 1997 to None; other raw codes get no entry from
        // this list.
        AttachParameter<MdcUnitCodeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(1010, Unit.Meter),
                new(1997, Unit.None)
            });

        AttachParameter<MdcScaleExponentParameter>();
    }

    private void DefineDiagnosisParameter()
    {
        AttachParameter<DeviceStateParameter>();
        AttachParameter<DetailedDeviceStateParameter>();
        AttachParameter<DeviceTemperatureParameter>();

        // Makes device temperature a dependent of its unit setting; DeviceTemperatureParameter is
        // attached just above.
        AttachParameter<TemperatureUnitParameter>()
            .WithDependentParameter<DeviceTemperatureParameter>();
    }
    
    private void DefineUncertaintyParameters()
    {
        AttachParameter<UncertaintyValueLongParameter>();
        AttachParameter<UncertaintyBitThresholdLongParameter>();
    }

    private void DefineSsc1Configuration()
    {
        // Set points use the same millimetre unit and DistanceFactor as the measurement signal, so
        // a taught point compares directly with the displayed reading.
        AttachParameter<Ssc1SetPoint1Parameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(DistanceFactor);

        AttachParameter<Ssc1SetPoint2Parameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(DistanceFactor);

        // Shown under the title "Logic"; raw 0 maps to AN and raw 1 to AP.
        AttachParameter<Ssc1PolarityParameter>()
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, PolarityParameterBase.States.AN),
                new(1, PolarityParameterBase.States.AP)
            });

        // Raw values 0 to 3 map in order to Hno, Hnc, Wno and Wnc; any other raw value has no
        // mapping here.
        AttachParameter<Ssc1SwitchModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, SscSwitchModeParameterBase.States.Hno),
                new(1, SscSwitchModeParameterBase.States.Hnc),
                new(2, SscSwitchModeParameterBase.States.Wno),
                new(3, SscSwitchModeParameterBase.States.Wnc)
            });

        // SSC1 reads sub-index 2 of the shared timing variables; SSC2 reads sub-index 12 of the
        // same IDs. The delay and pulse-duration parameters all follow this split.
        AttachParameter<Ssc1ReleaseDelayParameter>()
            .WithVariableId("V_SSC_ReleaseDelay")
            .WithSubIndex(2)
            .WithUnit(Unit.Second);

        AttachParameter<Ssc1ResponseDelayParameter>()
            .WithVariableId("V_SSC_ResponseDelay")
            .WithSubIndex(2)
            .WithUnit(Unit.Second);

        AttachParameter<Ssc1PulseDurationParameter>()
            .WithVariableId("V_SSC_MinPulseDuration")
            .WithSubIndex(2)
            .WithUnit(Unit.Second);
    }

    /// <summary>
    /// Mirrors DefineSsc1Configuration with identical units, factor and state tables. Only the
    /// parameter types differ, and the timing sub-index is 12 instead of 2.
    /// </summary>
    private void DefineSsc2Configuration()
    {
        AttachParameter<Ssc2SetPoint1Parameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(DistanceFactor);

        AttachParameter<Ssc2SetPoint2Parameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(DistanceFactor);

        AttachParameter<Ssc2PolarityParameter>()
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, PolarityParameterBase.States.AN),
                new(1, PolarityParameterBase.States.AP)
            });

        AttachParameter<Ssc2SwitchModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, SscSwitchModeParameterBase.States.Hno),
                new(1, SscSwitchModeParameterBase.States.Hnc),
                new(2, SscSwitchModeParameterBase.States.Wno),
                new(3, SscSwitchModeParameterBase.States.Wnc)
            });

        // Sub-index 12 keeps SSC2's release delay apart from SSC1's value at sub-index 2 of
        // V_SSC_ReleaseDelay; giving both channels the same sub-index would bind them to one
        // field.
        AttachParameter<Ssc2ReleaseDelayParameter>()
            .WithVariableId("V_SSC_ReleaseDelay")
            .WithSubIndex(12)
            .WithUnit(Unit.Second);

        AttachParameter<Ssc2ResponseDelayParameter>()
            .WithVariableId("V_SSC_ResponseDelay")
            .WithSubIndex(12)
            .WithUnit(Unit.Second);

        AttachParameter<Ssc2PulseDurationParameter>()
            .WithVariableId("V_SSC_MinPulseDuration")
            .WithSubIndex(12)
            .WithUnit(Unit.Second);
    }

    private void DefineLocalUserInterfaceParameters()
    {
        // Shown under the title "Teach lock time".
        AttachParameter<QTeachTimeOutParameter>()
            .WithTitle("Teach lock time");

        // Raw values 0 and 1 map to Teach1No and Teach2No, and 255 maps to Teach2Na; values 2 to
        // 254 have no mapping here.
        AttachParameter<LocalTeachModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, LocalTeachModeParameter.States.Teach1No),
                new(1, LocalTeachModeParameter.States.Teach2No),
                new(255, LocalTeachModeParameter.States.Teach2Na)
            });

        AttachParameter<GreenLedModeParameter>();
        AttachParameter<YellowLedModeParameter>();
        AttachParameter<LedBeamModeParameter>();
    }

    private void DefineDigitalInputOutputParameters()
    {
        AttachParameter<DigitalOutput1CircuitParameter>();
        // The source values are not contiguous: 0 is Off, 100 is process-data communication, and
        // 101 and 102 route SSC1 and SSC2 to output 1. Raw 1 to 99 get no state from this list.
        AttachParameter<DigitalOutput1SourceParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.DigitalOutputSourceParameterBase.States.Off),
                new(100, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.DigitalOutputSourceParameterBase.States.ProcessDataComm),
                new(101, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.DigitalOutputSourceParameterBase.States.Ssc1),
                new(102, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.DigitalOutputSourceParameterBase.States.Ssc2)
            });
    }

    private void DefineSignalProcessingParameters()
    {
        // Only raw 0, 1, 3 and 7 are mapped, to Precision, Students, Lanrano and Standard; a raw 2
        // has no named state here.
        AttachParameter<MeasurementModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, MeasurementModeParameter.States.Precision),
                new(1, MeasurementModeParameter.States.Students),
                new(3, MeasurementModeParameter.States.Lanrano),
                new(7, MeasurementModeParameter.States.Standard)
            });

        // Binds sensitivity to V_MeasurementSensitivity and maps seven discrete raw levels, from 1
        // up to 100, to named states. A raw value between two levels, such as 20, matches none of
        // them.
        AttachParameter<SensitivityLevelParameter>()
            .WithVariableId("V_MeasurementSensitivity")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(1, SensitivityLevelParameter.States.White_253_IncLow),
                new(10, SensitivityLevelParameter.States.White_253_Low),
                new(30, SensitivityLevelParameter.States.White_253_Medium),
                new(50, SensitivityLevelParameter.States.White_253_High),
                new(70, SensitivityLevelParameter.States.White_253_IncHigh),
                new(90, SensitivityLevelParameter.States.Black_30_High),
                new(100, SensitivityLevelParameter.States.Black_30_IncHigh)
            });

        // Perturbation time is shown in seconds, the same unit as the SSC delay parameters.
        AttachParameter<PerturbationTimeParameter>()
            .WithUnit(Unit.Second);
    }

    private void DefineTeachConfiguration()
    {
        // Teach target selection maps raw 1 to SSC1 and raw 2 to SSC2; raw 0 has no state in this
        // list.
        AttachParameter<TeachChannelSelectionParameter>()
            .WithVariableId("V_SSP_TeachSelect")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(1, TeachChannelSelectionParameter.States.Ssc1),
                new(2, TeachChannelSelectionParameter.States.Ssc2)
            });

        // The teach state reads sub-index 1 of V_SSP_TeachResult, the same variable ID given to
        // the SP1 teach flags just below.
        AttachParameter<TeachStateParameter>()
            .WithVariableId("V_SSP_TeachResult")
            .WithSubIndex(1);

        // The SP1 flags share V_SSP_TeachResult with the teach state but set no sub-index here.
        // The SP2 flags below set no variable ID here at all.
        AttachParameter<TeachFlagSp1Tp1Parameter>()
            .WithVariableId("V_SSP_TeachResult");

        AttachParameter<TeachFlagSp1Tp2Parameter>()
            .WithVariableId("V_SSP_TeachResult");

        AttachParameter<TeachFlagSp2Tp1Parameter>();

        AttachParameter<TeachFlagSp2Tp2Parameter>();

        // Both channel offsets are bound to V_TeachPointOffset, and no sub-index is set for either
        // here.
        AttachParameter<Ssc1TeachPointOffsetParameter>()
            .WithVariableId("V_TeachPointOffset");

        AttachParameter<Ssc2TeachPointOffsetParameter>()
            .WithVariableId("V_TeachPointOffset");

        // The window size is attached with no extra settings.
        AttachParameter<TeachWindowSizeParameter>();
    }
}
