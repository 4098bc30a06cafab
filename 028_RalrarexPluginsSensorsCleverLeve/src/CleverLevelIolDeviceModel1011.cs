/*
 * Describes one CleverLevel IO-Link device variant by registering its teach commands, three
 * process-data signals, switch and analog parameters, and a validator on top of the graph-capable
 * base model, typed for nullable long values. AttachCommands and AttachParameters run the base
 * registrations first and then add their own, while AttachSignals and AttachValidators replace the
 * base entirely. Measurement, window and trigger limits, adaptive set points and the three-point
 * graph all share one 0.1 scale factor, so a raw device count shows in the same units everywhere.
 * Damping times use a 1/1000 factor instead.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Product BCS?-???-111-???-?? / BCT?-???-111-???-??.
/// </summary>
public sealed class CleverLevelIolDeviceModel1011 : CleverLevelIolDeviceModelWithGraphBase<long?>
{
    /// <summary>
    /// Each raw count is 0.1 display units, so a raw 253 becomes 25.3. The signal, window, trigger,
    /// set point and graph registrations below all read this one constant, so changing it rescales
    /// them together.
    /// </summary>
    private const double MeasurementValueScaleFactor = 0.1;

    public CleverLevelIolDeviceModel1011(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Measurement axis upper bound of 100, the same value used as the max limit of the adaptive
    /// trigger start level.
    /// </summary>
    public override int MeasurementXMax => 100;

    public override double WindowTriggerFactor => MeasurementValueScaleFactor;

    public override double ThreePointGraphFactor => MeasurementValueScaleFactor;

    protected override void AttachCommands()
    {
        // Base commands are registered before the teach commands specific to this variant.
        base.AttachCommands();
        AttachCommand<TeachAirCommand>();
        AttachCommand<TeachSwitch1Command>();
        AttachCommand<TeachSwitch2Command>();
        AttachCommand<TeachResetAdaptiveLevelCommand>();
        AttachCommand<TeachSetAdaptiveLevelCommand>();
    }

    protected override void AttachSignals()
    {
        // No base call here, so these three signals are the only ones attached, read from
        // process-data subindices 3, 4 and 5.
        AttachSignal<Output1Signal>()
            .WithId("PI_ProcessDataIn_SubIndex3");

        AttachSignal<Output2Signal>()
            .WithId("PI_ProcessDataIn_SubIndex4");

        // Raw measurement values are multiplied by 0.1 before display.
        AttachSignal<MeasurementNumericSignal>()
            .WithId("PI_ProcessDataIn_SubIndex5")
            .WithFactor(MeasurementValueScaleFactor);
    }

    protected override void AttachParameters()
    {
        // Base parameters come first, and Var3PointGraph and VarSwitchOutputSettings used below
        // are inherited identifiers.
        base.AttachParameters();

        // Graph data is refreshed every 1000 ms and scaled with the same 0.1 factor as the
        // measurement, so graph points line up with the live value.
        AttachParameter<GraphParameterLong>()
            .WithVariableId(Var3PointGraph)
            .WithFactor(ThreePointGraphFactor)
            .WithUpdateIntervalMs(1000);

        // The raw values 0, 1, 2 and 0x0080 (128) of subindex 1 are each mapped to a teach channel
        // state through WithOverwritingStates.
        AttachParameter<TeachChannelSelectionParameter>()
            .WithVariableId("V_TISelect")
            .WithSubIndex(1)
            .WithOverwritingStates([
                new(0x0L, TeachChannelSelectionParameter.States.SensorTeach),
                new(0x1L, TeachChannelSelectionParameter.States.Switch1),
                new(0x2L, TeachChannelSelectionParameter.States.Switch2),
                new(0x0080L, TeachChannelSelectionParameter.States.DualTeach),
            ]);

        AttachParameter<Switch1WindowMinParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<Switch1WindowMaxParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<Switch1TriggerTypeParameter>();

        // Both switches read output settings from the same variable and are told apart only by
        // subindex, 1 here and 11 for switch 2.
        AttachParameter<Switch1OutputSettingsParameter>()
            .WithVariableId(VarSwitchOutputSettings)
            .WithSubIndex(1);

        // A factor of 1/1000 turns a raw 500 into 0.5.
        AttachParameter<Switch1DampingTimeParameter>()
            .WithFactor(1d / 1000);

        AttachParameter<Switch1AdaptiveSetPoint1Parameter>()
            .WithTitle(SetPoint1Title)
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor);

        AttachParameter<Switch1AdaptiveSetPoint2Parameter>()
            .WithTitle(SetPoint2Title)
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor);

        AttachParameter<Switch1AdvancedModeParameter>();

        AttachParameter<Switch1DampingAdaptiveParameter>()
            .WithTitle(DampingTitle)
            .WithUnit(Unit.Second)
            .WithFactor(1d / 1000);

        // The trigger distance uses the window factor and is bounded between 0 and 50 millimeters.
        AttachParameter<Switch1AdaptiveTriggerDistance>()
            .WithTitle(TriggerDistanceTitle)
            .WithFactor(WindowTriggerFactor)
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0)
            .WithMaxLimit(50);

        // The start level is bounded between 0 and 100, matching MeasurementXMax.
        AttachParameter<Switch1AdaptiveTriggerStartLevel>()
            .WithTitle(StartLevelTitle)
            .WithFactor(MeasurementValueScaleFactor)
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0)
            .WithMaxLimit(100);

        AttachParameter<Switch2DampingTimeParameter>()
            .WithFactor(1d / 1000);

        AttachParameter<Switch2WindowMinParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<Switch2WindowMaxParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<Switch2TriggerTypeParameter>();

        // Switch 2 also gets the Analog4To20mA state for raw value 4, which switch 1 is not given.
        AttachParameter<Switch2OutputSettingsParameter>()
            .WithVariableId(VarSwitchOutputSettings)
            .WithSubIndex(11)
            .WithState(new(4L, SwitchOutputSettingsParameterBase.States.Analog4To20mA));

        AttachParameter<Switch2AdaptiveSetPoint1Parameter>()
            .WithTitle(SetPoint1Title)
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor);

        AttachParameter<Switch2AdaptiveSetPoint2Parameter>()
            .WithTitle(SetPoint2Title)
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor);

        AttachParameter<Switch2AdvancedModeParameter>();

        AttachParameter<Switch2DampingAdaptiveParameter>()
            .WithTitle(DampingTitle)
            .WithUnit(Unit.Second)
            .WithFactor(1d / 1000);

        AttachParameter<Switch2AdaptiveTriggerDistance>()
            .WithTitle(TriggerDistanceTitle)
            .WithFactor(WindowTriggerFactor)
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0)
            .WithMaxLimit(50);

        AttachParameter<Switch2AdaptiveTriggerStartLevel>()
            .WithTitle(StartLevelTitle)
            .WithFactor(MeasurementValueScaleFactor)
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0)
            .WithMaxLimit(100);

        AttachParameter<ReverseAnalogOutputParameter>();

        AttachParameter<AnalogZoomFromParameter>();

        AttachParameter<AnalogZoomToParameter>();
    }

    protected override void AttachValidators()
    {
        // No base call, so this IODD validator with arguments 1, 2 and 0 is the only validator
        // attached.
        AttachValidator(new IoddValidator(1, 2, 0));
    }
}
