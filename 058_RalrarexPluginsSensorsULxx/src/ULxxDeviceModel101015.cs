/*
 * Describes the device model for IO-Link device 101015: it registers the signals, commands,
 * parameters and validator the base model works with, and supplies teach-box hint texts. The
 * Attach overrides are hooks of DeviceModelBase, and each configures entries through fluent
 * builders: variable ids, subindices, limits and state labels. Teach commands name the parameters
 * that depend on them, which ties the teach state, teach flags, the two teach points and set point
 * 1 together. The public limit fields are read while AttachParameters runs, so any change must
 * happen before that to reach the builders.
 */
namespace Ralrarex.Plugins.Sensors.ULxx;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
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
using Unit = Common.Utils.Unit;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

public sealed class ULxxDeviceModel101015 : DeviceModelBase
{
    /// <summary>
    /// Update interval in milliseconds; only the set point 1 parameter is given it, and the other
    /// parameters get no explicit interval here.
    /// </summary>
    public const long ParameterUpdateIntervalMs = 1000;
    public const Unit MeasurementUnit = Unit.None;
    public const float MinRange = 0;
    public const float MaxRange = 1023;
    
    /// <summary>
    /// Has no initializer, so it starts at 0; together with SscTimeFilterMaxRangeMs it bounds both
    /// delay parameters to 0 through 10000 ms unless changed before AttachParameters.
    /// </summary>
    public long SscTimeFilterMinRangeMs;
    /// <summary>
    /// These set point limits, 1000 and 100, are handed to Ssc1SetPoint1Parameter; as instance
    /// fields rather than constants, they can differ per instance if set before attaching.
    /// </summary>
    public long SscSetpointMaxRange = 1000;
    public long SscSetpointMinRange = 100;
    public long SscTimeFilterMaxRangeMs = 10000;
    
    public ULxxDeviceModel101015(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    #region Attachment Methods

    /// <summary>
    /// Registers the measurement and stability signals with builder defaults and gives the SSC1
    /// state signal an explicit process-data id.
    /// </summary>
    protected override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>();
        AttachSignal<StabilityStateSignal>();

        AttachSignal<Ssc1StateSignal>()
            .WithId("PI_ProcessDataIn_SubIndex3");
    }

    /// <summary>
    /// Each command lists the parameters it affects. The two-point teach commands share the same
    /// five and differ only in which teach flag they include. Starting a dynamic teach names the
    /// teach state alone, while stopping it names both flags, set point 1 and the teach state.
    /// Apply and cancel name set point 1 and the teach state, and factory reset lists none.
    /// </summary>
    protected override void AttachCommands()
    {
        AttachCommand<StaticTeachSetPoint1Command>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>();

        AttachCommand<TeachSp1Tp1Command>()
            .WithDependentParameter<TeachStateParameter>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<TeachFlagSp1Tp1Parameter>()
            .WithDependentParameter<Sp1Tp1Parameter>()
            .WithDependentParameter<Sp1Tp2Parameter>();

        AttachCommand<TeachSp1Tp2Command>()
            .WithDependentParameter<TeachStateParameter>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<TeachFlagSp1Tp2Parameter>()
            .WithDependentParameter<Sp1Tp1Parameter>()
            .WithDependentParameter<Sp1Tp2Parameter>();

        AttachCommand<DynamicTeachSp1StartCommand>()
            .WithDependentParameter<TeachStateParameter>();

        AttachCommand<DynamicTeachSp1StopCommand>()
            .WithDependentParameter<TeachFlagSp1Tp1Parameter>()
            .WithDependentParameter<TeachFlagSp1Tp2Parameter>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<TeachStateParameter>();

        AttachCommand<ApplyTeachCommand>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<TeachStateParameter>();

        AttachCommand<CancelTeachCommand>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<TeachStateParameter>();

        AttachCommand<FactoryResetCommand>();
    }

    /// <summary>
    /// Set point 1 takes factor 1, no unit, the 1000 ms interval and limits read from the fields at
    /// this moment, e.g. 100 and 1000 with the defaults.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<Ssc1SetPoint1Parameter>()
            .WithFactor(1)
            .WithUnit(MeasurementUnit)
            .WithMinLimit(SscSetpointMinRange)
            .WithMaxLimit(SscSetpointMaxRange)
            .WithUpdateIntervalMs(ParameterUpdateIntervalMs);

        // Supplies the full list of raw values with their labels: raw 0 is shown as Normally open
        // and raw 1 as Normally closed.
        AttachParameter<Ssc1PolarityParameter>()
            .WithTitle("Logic")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, PolarityParameterBase.States.Out0NotOut1, "Normally open"),
                new DeviceState(1, PolarityParameterBase.States.Out1NotOut0, "Normally closed"),
            });

        // Both delay parameters bind to their own variable id at subindex 0 and share the same
        // millisecond limit fields, so changing those fields moves both.
        AttachParameter<Ssc1ReleaseDelayParameter>()
            .WithVariableId("V_SSC1_ReleaseDelay")
            .WithSubIndex(0)
            .WithMinLimit(SscTimeFilterMinRangeMs)
            .WithMaxLimit(SscTimeFilterMaxRangeMs);

        AttachParameter<Ssc1ResponseDelayParameter>()
            .WithVariableId("V_SSC1_ResponseDelay")
            .WithSubIndex(0)
            .WithMinLimit(SscTimeFilterMinRangeMs)
            .WithMaxLimit(SscTimeFilterMaxRangeMs);

        // Adds only raw value 6 as ResetDone with no label text, a single-state call unlike the
        // full lists passed elsewhere.
        AttachParameter<TeachStateParameter>()
            .WithState(new DeviceState(6, TeachStateParameter.States.ResetDone, null));

        // These four carry no builder settings; the teach commands above list them as dependents.
        AttachParameter<TeachFlagSp1Tp1Parameter>();
        AttachParameter<TeachFlagSp1Tp2Parameter>();
        AttachParameter<Sp1Tp1Parameter>();
        AttachParameter<Sp1Tp2Parameter>();

        // Raw driver-mode values 0, 1 and 2 are labelled Push-Pull, NPN and PNP; this list gives
        // no label for any other raw value.
        AttachParameter<DigitalOutput1CircuitParameter>()
            .WithVariableId("V_InputOutput1DriverMode")
            .WithSubIndex(0)
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, DigitalOutputCircuitParameterBase.States.PushPull, "Push-Pull"),
                new DeviceState(1, DigitalOutputCircuitParameterBase.States.Npn, "NPN"),
                new DeviceState(2, DigitalOutputCircuitParameterBase.States.Pnp, "PNP"),
            });

        // Raw 0 is labelled Out 1 and raw 1 Stability.
        AttachParameter<DigitalOutput1SourceParameter>()
            .WithVariableId("V_InputOutput2SignalSource")
            .WithSubIndex(0)
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, DigitalOutputSourceParameterBase.States.Out0, "Out 1"),
                new DeviceState(1, DigitalOutputSourceParameterBase.States.Out1, "Stability"),
            });

        // Raw 0 and 1 are labelled Normal and Inverted.
        AttachParameter<DigitalOutput1LogicParameter>()
            .WithVariableId("V_InputOutput3TeachPolarity")
            .WithSubIndex(0)
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, DigitalOutputLogicParameterBase.States.Out0NotOut1, "Normal"),
                new DeviceState(1, DigitalOutputLogicParameterBase.States.Out1NotOut0, "Inverted"),
            });

        // ConditionGroupViewModel fetches device state, temperature and the switch counter by
        // type, so its lookups rely on these being attached.
        AttachParameter<DeviceStateParameter>()
            .WithSubIndex(0);

        AttachParameter<DeviceTemperatureLongParameter>()
            .WithSubIndex(0);
        
        // The switch counter gets its own variable id, subindex 0 and a display title.
        AttachParameter<Ssc1SwitchCountParameter>()
            .WithVariableId("V_SSC1SwitchCounts")
            .WithSubIndex(0)
            .WithTitle("Switch counter");

        // Both lock parameters are attached with builder defaults.
        AttachParameter<ParameterWriteAccessLockParameter>();
        AttachParameter<LocalParametrizationAccessLockParameter>();
    }

    protected override void AttachValidators()
    {
        // The only validator this model attaches.
        AttachValidator(new IoddValidator(1));
    }

    #endregion
    
    #region Hint Texts

    /// <summary>
    /// Being static, it needs no model instance. It fills two collections keyed by teach state and
    /// SscType.Ssc1: dynamic texts for StartTeach and StopTeach, and two-point texts for TeachTp1
    /// and TeachTp2. It then returns both in one HintTextCollections. Each multi-part text joins
    /// its parts with a line break followed by a vertical tab.
    /// </summary>
    public static HintTextCollections CreateHintTextCollectionsForTeachBox()
    {
        var dynamicTeachHintTextCollection = new DynamicTeachHintTextCollection();
        dynamicTeachHintTextCollection.SetHintTextFor("Press \"Start teach\" to start the data acquisition.\n\v" +
                                                      "The switch point will be defined based on the evaluated minimum (carrier) and maximum value (carrier + label).",
                                                      TeachStates.StartTeach, SscType.Ssc1);
        dynamicTeachHintTextCollection.SetHintTextFor("Run the process or guide the label roll through the fork of the sensor.\n\v" +
                                                      "Press \"Stop teach\" to stop the data acquisition and store the evaluated threshold value or press \"Cancel teach\" to cancel the teach process and reject the value.",
                                                      TeachStates.StopTeach, SscType.Ssc1);

        var twoPointTeachHintTextCollection = new TwoPointTeachHintTextCollection();
        twoPointTeachHintTextCollection.SetHintTextFor("Place the carrier (gap between the labels) and press \"Teach TP 1\".",
                                                       TeachStates.TeachTp1, SscType.Ssc1);
        twoPointTeachHintTextCollection.SetHintTextFor("Place the label and press \"Teach TP 2\".\n\v" +
                                                       "The switch point will be defined based on the evaluated minimum and maximum value.",
                                                       TeachStates.TeachTp2, SscType.Ssc1);

        return new HintTextCollections
        {
            DynamicTeachHintTextCollection = dynamicTeachHintTextCollection,
            TwoPointTeachHintTextCollection = twoPointTeachHintTextCollection,
        };
    }

    #endregion
}
