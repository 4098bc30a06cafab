/*
 * Builds the shared device model for a family of distance sensors by filling the DeviceModelBase
 * attach hooks with the process signals, commands, parameters and validator the model exposes.
 * Distance values share one 0.1 factor and the centimeter unit, so the measurement signal,
 * switching setpoints and analog output limits read on the same scale as GetDistanceRange. Many
 * parameters are bound to a device variable by id and subindex, and raw device values are remapped
 * to named states. The class is abstract, so concrete sensor models get all of these registrations
 * by inheritance.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;
using System;

namespace Ralrarex.Plugins.Sensors.O500;

/// <summary>
/// Abstract base for concrete sensor models; it implements INeedTeachAssistantWithSpecialHandling
/// without adding members of its own here.
/// </summary>
public abstract class O500DeviceModelBase : DeviceModelBase, INeedTeachAssistantWithSpecialHandling
{

    /// <summary>
    /// Factor of 0.1 passed to every distance-valued signal and parameter below. It links the
    /// constants: MdcMinValue 600 × 0.1 = 60 and MdcMaxValue 5500 × 0.1 = 550, the bounds from
    /// GetDistanceRange and the analog output limits.
    /// </summary>
    public const double AnalogOutputScaleFactor = 1 / 10d;
    public const string DistanceText = "Distance Value";
    public const string QualityText = "Quality Value";

    /// <summary>
    /// Same bounds as GetDistanceRange, but in the unscaled range before the 0.1 factor.
    /// </summary>
    public const int MdcMinValue = 600;
    public const int MdcMaxValue = 5500;

    /// <summary>
    /// MeasurementUnit goes to the measurement signal and the four setpoint parameters; the analog
    /// output parameters use Unit.Centimeter directly, which is the same value.
    /// </summary>
    public const Unit MeasurementUnit = Unit.Centimeter;
    public const Unit QualityUnit = Unit.None;

    /// <summary>
    /// Passes all dependencies straight to DeviceModelBase and keeps no state of its own.
    /// </summary>
    protected O500DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) 
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Returns fixed bounds in centimeters, the same for every sensor instance. They match
    /// WithMinLimit(60) and WithMaxLimit(550) on the analog output parameters, so changing one
    /// without the other would let the two disagree.
    /// </summary>
    public (double minDistance, double maxDistance) GetDistanceRange()
    {
        return (minDistance: 60, maxDistance: 550);
    }

    /// <summary>
    /// The measurement signal gets the same format, factor and unit as the setpoint parameters, so
    /// a measured distance and a setpoint read on one scale.
    /// </summary>
    protected override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>()
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(MeasurementUnit);
        AttachSignal<ScaleSignal>();
        // Each state signal gets an explicit id naming its process data input subindex, 3 to 6,
        // one subindex per signal.
        AttachSignal<Ssc1StateSignal>().WithId($"PI_ProcessDataIn_SubIndex3");
        AttachSignal<Ssc2StateSignal>().WithId($"PI_ProcessDataIn_SubIndex4");
        AttachSignal<QualityBitStateSignal>().WithId($"PI_ProcessDataIn_SubIndex5");
        AttachSignal<AlarmStateSignal>().WithId($"PI_ProcessDataIn_SubIndex6");
        // Only the title is overridden; the signal keeps its other defaults.
        AttachSignal<FindMePdoSignal>().WithTitle("Disable transmitter");
    }

    protected override void AttachCommands()
    {
        // Four reset commands are attached, each with the builder defaults.
        AttachCommand<DeviceResetCommand>();

        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        // These two commands teach the distances that the analog output range is scaled between.
        AttachCommand<TeachAnalogOutputMinDistanceCommand>();
        AttachCommand<TeachAnalogOutputMaxDistanceCommand>();

        // ApplyTeachCommand declares only the two SSC1 setpoints as dependent parameters; the SSC2
        // setpoints are not listed.
        AttachCommand<ApplyTeachCommand>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>();
        AttachCommand<CancelTeachCommand>();

        // Static teach commands for setpoint 1 and setpoint 2.
        AttachCommand<StaticTeachSetPoint1Command>();
        AttachCommand<StaticTeachSetPoint2Command>();

        // Each SpX/TpY command has a matching TeachFlag parameter of the same name, attached
        // further down.
        AttachCommand<TeachSp1Tp1Command>();
        AttachCommand<TeachSp1Tp2Command>();
        AttachCommand<TeachSp2Tp1Command>();
        AttachCommand<TeachSp2Tp2Command>();
    }

    protected override void AttachParameters()
    {
        // Setpoints take the same 0.1 factor and centimeter unit as the measurement signal, so a
        // value taught from a measurement can be compared with it directly.
        AttachParameter<Ssc1SetPoint1Parameter>()
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(MeasurementUnit);

        AttachParameter<Ssc1SetPoint2Parameter>()
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(MeasurementUnit);

        // Raw 0 maps to normally open and 1 to normally closed; these mapped states replace the
        // defaults.
        AttachParameter<Ssc1PolarityParameter>()
            .WithOverwritingStates(new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
                                   new DeviceState(1, PolarityParameterBase.States.NormallyClosed));

        // Switch mode maps raw 0, 1 and 2 to disabled, normal and window.
        AttachParameter<Ssc1SwitchModeParameter>()
            .WithOverwritingStates(new DeviceState(0, SscSwitchModeParameterBase.States.Disabled),
                                   new DeviceState(1, SscSwitchModeParameterBase.States.Normal),
                                   new DeviceState(2, SscSwitchModeParameterBase.States.Window));

        AttachParameter<Ssc1PulseDurationParameter>();

        AttachParameter<Ssc1ResponseDelayParameter>();

        AttachParameter<Ssc1ReleaseDelayParameter>();

        // The SSC2 block repeats the SSC1 block with the same scaling and state maps, so a change
        // to one channel usually needs the same change on the other.
        AttachParameter<Ssc2SetPoint1Parameter>()
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(MeasurementUnit);

        AttachParameter<Ssc2SetPoint2Parameter>()
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(MeasurementUnit);

        AttachParameter<Ssc2PolarityParameter>()
            .WithOverwritingStates(new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
                                   new DeviceState(1, PolarityParameterBase.States.NormallyClosed));

        AttachParameter<Ssc2SwitchModeParameter>()
            .WithOverwritingStates(new DeviceState(0, SscSwitchModeParameterBase.States.Disabled),
                                   new DeviceState(1, SscSwitchModeParameterBase.States.Normal),
                                   new DeviceState(2, SscSwitchModeParameterBase.States.Window));

        AttachParameter<Ssc2PulseDurationParameter>();

        AttachParameter<Ssc2ResponseDelayParameter>();

        AttachParameter<Ssc2ReleaseDelayParameter>();

        // The MDC parameters are attached with builder defaults only; MdcMinValue and MdcMaxValue
        // are not applied to them here.
        AttachParameter<MdcMinRangeParameter>();

        AttachParameter<MdcMaxRangeParameter>();

        AttachParameter<MdcUnitCodeParameter>();

        AttachParameter<MdcScaleExponentParameter>();

        // The teach channel is read from subindex 0 of V_SSP_TeachSelect, and only raw 1 and 2 map
        // to output one and output two.
        AttachParameter<TeachChannelSelectionParameter>()
            .WithVariableId("V_SSP_TeachSelect")
            .WithSubIndex(0)
            .WithOverwritingStates(new DeviceState(1, TeachChannelSelectionParameter.States.OutputOne),
                                   new DeviceState(2, TeachChannelSelectionParameter.States.OutputTwo));
        // TeachState reads subindex 1 of V_SSP_TeachResult; the four teach flags below share that
        // variable id but set no subindex of their own.
        AttachParameter<TeachStateParameter>()
            .WithVariableId("V_SSP_TeachResult")
            .WithSubIndex(1);

        AttachParameter<TeachFlagSp1Tp1Parameter>().WithVariableId("V_SSP_TeachResult");
        AttachParameter<TeachFlagSp1Tp2Parameter>().WithVariableId("V_SSP_TeachResult");
        AttachParameter<TeachFlagSp2Tp1Parameter>().WithVariableId("V_SSP_TeachResult");
        AttachParameter<TeachFlagSp2Tp2Parameter>().WithVariableId("V_SSP_TeachResult");

        // Only the first offset parameter gets a title; the second keeps its default.
        AttachParameter<TeachPointOffsetParameter>().WithTitle("Teach point offset");
        AttachParameter<TeachPoint2OffsetParameter>();

        // The raw values 0, 1, 3 and 7 are not contiguous, so 2, 4, 5 and 6 get no named state
        // from this map.
        AttachParameter<MeasurementModeParameter>().WithOverwritingStates(
                                                    new DeviceState(0, MeasurementModeParameter.States.Object),
                                                    new DeviceState(1, MeasurementModeParameter.States.Background),
                                                    new DeviceState(3, MeasurementModeParameter.States.DynamicObject),
                                                    new DeviceState(7, MeasurementModeParameter.States.Splash));
        // Titles and the millisecond unit here replace the builder defaults for display.
        AttachParameter<PerturbationTimeParameter>().WithTitle("Filter time").WithUnit(Unit.Millisecond);
        AttachParameter<ProcessValueFilterModeParameter>().WithTitle("Filter mode");

        // The min and max analog output parameters share V_Output_2PointScaler, the 0.1 factor,
        // limits 60 to 550 and the title "Input"; they are told apart only by parameter type.
        AttachParameter<AnalogOutputMinProcessValueParameter>()
                .WithVariableId("V_Output_2PointScaler")
                .WithFactor(AnalogOutputScaleFactor)
                .WithMaxLimit(550)
                .WithMinLimit(60)
                .WithUnit(Unit.Centimeter)
                .WithTitle("Input");
        AttachParameter<AnalogOutputMaxProcessValueParameter>()
                .WithVariableId("V_Output_2PointScaler")
                .WithFactor(AnalogOutputScaleFactor)
                .WithMaxLimit(550)
                .WithMinLimit(60)
                .WithUnit(Unit.Centimeter)
                .WithTitle("Input");
        // Alarm mode maps raw 1, 2 and 4; other raw values get no named state from this map.
        AttachParameter<AnalogOutputAlarmModeParameter>()
                .WithVariableId("V_AnalogSettings")
                .WithOverwritingStates(new DeviceState(1, AnalogOutputAlarmModeParameter.States.OutputLow),
                                       new DeviceState(2, AnalogOutputAlarmModeParameter.States.OutputHigh),
                                       new DeviceState(4, AnalogOutputAlarmModeParameter.States.NoAlarm));
        AttachParameter<DigitalOutput1CircuitParameter>();
        // The source is read from subindex 2; raw 0 selects static setpoints, and 100, 101 and 102
        // select multi mode and the two teaching sources.
        AttachParameter<DigitalOutput1SourceParameter>()
                .WithSubIndex(2)
                .WithOverwritingStates(
                    new DeviceState(0, DigitalOutputSourceParameterBase.States.StaticSetPoints),
                    new DeviceState(100, DigitalOutputSourceParameterBase.States.MultiMode),
                    new DeviceState(101, DigitalOutputSourceParameterBase.States.TeachingOne),
                    new DeviceState(102, DigitalOutputSourceParameterBase.States.TeachingTwo));

        // The lock timeout is shown with the title "Teach Lock Time".
        AttachParameter<QTeachTimeOutParameter>().WithTitle("Teach Lock Time");
        // Raw 255 maps to Undefined, next to 0 for unlocked and 1 for locked.
        AttachParameter<LocalTeachModeParameter>().WithTitle("Teach Mode").WithOverwritingStates(
                                                    new DeviceState(0, LocalTeachModeParameter.States.Unlocked),
                                                    new DeviceState(1, LocalTeachModeParameter.States.Locked),
                                                    new DeviceState(255, LocalTeachModeParameter.States.Undefined));
        AttachParameter<GreenLedModeParameter>();
        AttachParameter<YellowLedModeParameter>();
        // Only the blue LED sets an explicit subindex, 22; the green and yellow LED parameters
        // keep their defaults.
        AttachParameter<BlueLedModeParameter>().WithSubIndex(22);

        AttachParameter<QualityValueLongParameter>();
        AttachParameter<QualityBitThresholdLongParameter>();

        // The temperature unit starts from default state 1001.
        AttachParameter<TemperatureUnitParameter>().WithDefaultState(1001);
        AttachParameter<DeviceStateParameter>();

        // The device temperature is shown in integer format, unlike the distance values, which use
        // the default format.
        AttachParameter<DeviceTemperatureParameter>().WithNumberFormat(NumberFormat.Integer);
        AttachParameter<DetailedDeviceStateParameter>();
    }

    protected override void AttachValidators()
    {
        // This is the only validator attached, built from the three arguments as given.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
