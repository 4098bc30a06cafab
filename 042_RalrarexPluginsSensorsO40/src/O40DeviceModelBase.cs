/*
 * Describes the O40 sensor to the shared device layer. It overrides the base class's attach hooks
 * to bind process-data signals, commands, parameters and a validator. Fluent builders on each
 * attachment set variable ids, sub-indices, scaling, units, limits and tables that map raw values
 * to named states. O40DeviceModel41 inherits all of this unchanged. The two public constants let
 * other code use the same setpoint factor and quality unit that the model applies.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;

namespace Ralrarex.Plugins.Sensors.O40;

public abstract class O40DeviceModelBase : DeviceModelBase, INeedTeachAssistantWithSpecialHandling
{
    /// <summary>
    /// Used as the factor of the switching-point setpoint below. Changing it changes how that
    /// parameter is scaled for every model derived from this class.
    /// </summary>
    public const double AnalogOutputScaleFactor = 0.1;
    /// <summary>
    /// Used as the unit of the long quality value parameter. It is public so other code can show
    /// quality in the same unit.
    /// </summary>
    public const Unit QualityUnit = Unit.None;

    protected O40DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Each signal is bound by id to one process-data entry: input sub-indices 1, 3 and 4 carry the
    /// switching-channel state, the quality bit and the alarm, and output sub-index 1 carries the
    /// transmitted value.
    /// </summary>
    protected override void AttachSignals()
    {
        AttachSignal<Ssc1StateSignal>().WithId("PI_ProcessDataIn_SubIndex1").WithTitle("SSC state");
        AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex3");
        AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex4");
        AttachSignal<TransmitterPdoSignal>().WithId("PO_ProcessDataOut_SubIndex1");
    }

    protected override void AttachCommands()
    {
        // Other
        AttachCommand<DeviceResetCommand>();

        // Factory settings
        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        // Setpoint teach
        AttachCommand<StaticTeachSetPoint1Command>();
        AttachCommand<TeachSp1Tp1Command>();
        AttachCommand<TeachSp1Tp2Command>();
        // Links the apply command to the setpoint parameter, which is what a completed teach
        // changes. If the setpoint is attached under another type, this link must change with it.
        AttachCommand<ApplyTeachCommand>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>();
        AttachCommand<CancelTeachCommand>();

        // Dynamic teach
        AttachCommand<DynamicTeachSp1StartCommand>();
        AttachCommand<DynamicTeachSp1StopCommand>();
    }

    protected override void AttachParameters()
    {
        // Mandatory
        AttachParameter<Ssc1SetPoint1Parameter>()
            .WithVariableId("V_SSC_Setpoint")
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(AnalogOutputScaleFactor)
            .WithUnit(Unit.Custom);
        AttachParameter<Ssc1PolarityParameter>()
            .WithVariableId("V_SSC_Config");
        AttachParameter<Ssc1ReleaseDelayParameter>();
        AttachParameter<Ssc1ResponseDelayParameter>();
        AttachParameter<Ssc1PulseDurationParameter>();

        // Reads sub-index 1 of the teach-result variable. The list maps only raw values 0, 1, 4, 5
        // and 7 to named states, so for example a raw 5 is shown as the max-limit error.
        AttachParameter<TeachStateParameter>()
            .WithVariableId("V_SSP_TeachResult")
            .WithSubIndex(1)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, TeachStateParameter.States.Busy),
                new(1, TeachStateParameter.States.TeachSp1Tp1),
                new(4, TeachStateParameter.States.MinLimitError),
                new(5, TeachStateParameter.States.MaxLimitError),
                new(7, TeachStateParameter.States.Teaching)
            });

        // Both teach flags read the same teach-result variable as the teach state above. Renaming
        // that variable id therefore means changing all three attachments together.
        AttachParameter<TeachFlagSp1Tp1Parameter>()
            .WithVariableId("V_SSP_TeachResult");
        AttachParameter<TeachFlagSp1Tp2Parameter>()
            .WithVariableId("V_SSP_TeachResult");
        // Keeps the teach point offset between -50 and 50, inclusive.
        AttachParameter<TeachPointOffsetParameter>()
            .WithMinLimit(-50)
            .WithMaxLimit(50);

        // Only raw modes 0, 1 and 5 get names here. A raw 5 is shown as motion with contrast
        // detection.
        AttachParameter<MeasurementModeParameter>()
            .WithOverwritingStates(new DeviceState[]
            {
                new(0, MeasurementModeParameter.States.Default),
                new(1, MeasurementModeParameter.States.Motion),
                new(5, MeasurementModeParameter.States.MotionContrastDetection)
            });

        // Digital output
        AttachParameter<DigitalOutput1CircuitParameter>();
        // Reads sub-index 2 of its variable. The values are not contiguous: 0 selects process-data
        // control, and 100 to 102 select the switching channel, quality and alarm.
        AttachParameter<DigitalOutput1SourceParameter>()
            .WithSubIndex(2)
            .WithOverwritingStates(new DeviceState[]
            {
                new(0, DigitalOutput1SourceParameter.States.ProcessDataComm),
                new(100, DigitalOutput1SourceParameter.States.Ssc1),
                new(101, DigitalOutput1SourceParameter.States.Quality),
                new(102, DigitalOutput1SourceParameter.States.Alarm)
            });

        // LED
        AttachParameter<YellowLedModeParameter>();

        // Quality
        AttachParameter<QualityValueLongParameter>()
            .WithUnit(QualityUnit);
        AttachParameter<QualityBitThresholdLongParameter>();

        // Device status
        AttachParameter<DetailedDeviceStateParameter>();
        AttachParameter<TemperatureUnitParameter>()
            .WithDefaultState(1001);
        AttachParameter<DeviceStateParameter>();
        // Formats the device temperature with two decimals, while its unit comes from the
        // temperature-unit parameter attached just before it.
        AttachParameter<DeviceTemperatureParameter>()
            .WithNumberFormat(NumberFormat.TwoDecimal);
    }

    protected override void AttachValidators()
    {
        // Attaches a single validator for the whole model. Its three constructor arguments are
        // passed as they stand.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
