/*
 * Builds the device model for one level-sensor type by registering commands, signals and
 * parameters with its base class through fluent builders. Each registration binds a class to a
 * device variable by its text name and may add a sub-index, title, unit, scale factor, limits, a
 * raw-code-to-state mapping or a refresh interval. MeasurementValueScaleFactor from the base flows
 * into both factor overrides, so the window, hysteresis, set point, trigger distance, graph and
 * measurement values all share one scale. Commands are attached after the base's, while signals
 * and parameters are attached before the base's own. ConfigSuccessfulVariableId, also from the
 * base, decides whether one parameter exists at all.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Signals;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Closes the graph base over long?; the graph parameter attached below is GraphFlexParameterLong.
/// </summary>
public sealed class CleverLevelFlexDeviceModel0x0BC0 : CleverLevelFlexDeviceModelWithGraphBase<long?>
{
    /// <summary>
    /// Forwards every dependency unchanged; the only setting fixed here is
    /// useExceptionsOnMappingErrors set to true.
    /// </summary>
    public CleverLevelFlexDeviceModel0x0BC0(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory) : base(
        sensor,
        variableSyncManager,
        deviceCommandFactory,
        builderContainer,
        flexParameterValueChangeHandlerFactory,
        factoryResetStrategyFactory,
        useExceptionsOnMappingErrors: true)
    {
    }

    /// <summary>
    /// A constant 100 that does not follow MeasurementValueScaleFactor, unlike the two factor
    /// overrides below.
    /// </summary>
    public override int MeasurementXMax => 100;

    /// <summary>
    /// Returns the measurement factor itself, so window limits, hysteresis, set points and trigger
    /// distances use the same scale as measured values; overriding it alone would separate them.
    /// </summary>
    public override double WindowTriggerFactor => MeasurementValueScaleFactor;

    /// <summary>
    /// Also the measurement factor; it scales the GraphSignal parameter, while the middle-point
    /// signal uses MeasurementValueScaleFactor directly, so both stay on one scale while the two
    /// are equal.
    /// </summary>
    public override double ThreePointGraphFactor => MeasurementValueScaleFactor;

    protected override void AttachCommands()
    {
        // Runs first, so the base's commands are registered before the four attached here.
        base.AttachCommands();

        // Bound to "Teach start" with no dependent parameters, unlike the two channel teach
        // commands.
        AttachCommand<TeachAirCommand>()
            .WithVariableId("Teach start");

        // Links the four SW1 settings that depend on this command: window max, window min,
        // hysteresis and damping time.
        AttachCommand<TeachSwitch1Command>()
            .WithVariableId("Teach stop channel 1")
            .WithDependentParameter<Switch1WindowMaxParameter>()
            .WithDependentParameter<Switch1WindowMinParameter>()
            .WithDependentParameter<Switch1HysteresisParameter>()
            .WithDependentParameter<Switch1DampingTimeParameter>();

        // The same four dependencies as the SW1 command, taken from the SW2 parameter classes.
        AttachCommand<TeachSwitch2Command>()
            .WithVariableId("Teach stop channel 2")
            .WithDependentParameter<Switch2WindowMaxParameter>()
            .WithDependentParameter<Switch2WindowMinParameter>()
            .WithDependentParameter<Switch2HysteresisParameter>()
            .WithDependentParameter<Switch2DampingTimeParameter>();

        // Bound to "Factory reset" and given the fixed value 0.
        AttachCommand<FactoryResetCommand>()
            .WithVariableId("Factory reset")
            .WithValue(0);
    }

    protected override void AttachSignals()
    {
        // The two output trigger states come first and base.AttachSignals runs last, the reverse
        // of the order in AttachCommands.
        AttachSignal<Output1Signal>()
            .WithId("CH1_Trigger_Status");

        AttachSignal<Output2Signal>()
            .WithId("CH2_Trigger_Status");

        // Scaled by MeasurementValueScaleFactor, the same value the graph parameter gets through
        // ThreePointGraphFactor.
        AttachSignal<MeasurementNumericSignal>()
            .WithId("Graph_Signal_Middle_Point")
            .WithFactor(MeasurementValueScaleFactor);

        // Base signals are added after the three registered above.
        base.AttachSignals();
    }

    protected override void AttachParameters()
    {
        // Attached without builder settings, so its binding is left to its own class or the base.
        AttachParameter<ApplicationTagParameter>();

        // The year and day-month parameters are attached before the calculated date that names
        // them as sources.
        AttachParameter<ProductionDateYearParameter>();
        AttachParameter<ProductionDateDayMonthParameter>();
        // Holds no variable of its own here; its value is built from the two source parameters
        // listed.
        AttachParameter<ProductionDateCalculatedParameter>()
            .WithSourceParameter<ProductionDateYearParameter>()
            .WithSourceParameter<ProductionDateDayMonthParameter>();

        // Bound to the variable the sensor's description flags (as the Flex batch write finds it);
        // a sensor without one has none to show.
        if (ConfigSuccessfulVariableId != null)
        {
            AttachParameter<ConfigSuccessfulParameter>().WithVariableId(ConfigSuccessfulVariableId);
        }

        // Refreshed every 1000 ms and scaled by ThreePointGraphFactor.
        AttachParameter<GraphFlexParameterLong>()
            .WithVariableId("GraphSignal")
            .WithFactor(ThreePointGraphFactor)
            .WithUpdateIntervalMs(1000);

        // SW1
        AttachParameter<Switch1TriggerTypeParameter>()
            .WithVariableId("Switch trigger type (SW1)")
            .WithSubIndex(0)
            .WithTitle("Switch trigger type")
            .WithOverwritingStates(
                [
                    new(0x02, SwitchTriggerTypeParameterBase.States.Window),
                    new(0x80, SwitchTriggerTypeParameterBase.States.Adaptive)
                ])
            .WithDefaultState(0x80);
        // The trigger type above maps raw 0x02 to Window and 0x80 to Adaptive and defaults to
        // 0x80. This function parameter sets no states here, while the SW2 one overrides them with
        // five raw codes.
        AttachParameter<Switch1OutputSettingsParameter>()
            .WithVariableId("SW1 function")
            .WithSubIndex(0)
            .WithTitle("Switch function");
        // Raw 0x00 maps to normally open and 0x01 to normally closed; the same mapping is used for
        // SW2.
        AttachParameter<Switch1OutputPolarityParameter>()
            .WithVariableId("Switch polarity (SW1)")
            .WithSubIndex(0)
            .WithTitle("Switch polarity")
            .WithOverwritingStates([
                new(0x00, PolarityParameterBase.States.NormallyOpenNo),
                new(0x01, PolarityParameterBase.States.NormallyClosedNc)
            ]);
        // This and the remote-teach parameter get no variable, title or limits in this method.
        AttachParameter<Switch1AdaptiveAdvancedSetupParameter>();
        AttachParameter<Switch1RemoteTeachParameter>();
        // Window max and min share unit, factor and the range 0 to 1000; for SW2 the same pair is
        // capped at 100.
        AttachParameter<Switch1WindowMaxParameter>()
            .WithVariableId("Switching window max (SW1)")
            .WithSubIndex(0)
            .WithTitle("Switching window max")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(1000d);
        AttachParameter<Switch1WindowMinParameter>()
            .WithVariableId("Switching window min (SW1)")
            .WithSubIndex(0)
            .WithTitle("Switching window min")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(1000d);
        // Unlike the window bounds it sets no unit, and its range is 0 to 50 for both channels.
        AttachParameter<Switch1HysteresisParameter>()
            .WithVariableId("Trigger hysteresis (SW1)")
            .WithSubIndex(0)
            .WithTitle("Trigger hysteresis")
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(50d);
        // Given no factor, so the millisecond value is not rescaled; allowed range is 100 to 10000
        // ms.
        AttachParameter<Switch1DampingTimeParameter>()
            .WithVariableId("Damping (SW1)")
            .WithSubIndex(0)
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(100d)
            .WithMaxLimit(10000d);
        // The adaptive low and high set points use the same unit, factor and 0 to 1000 range as
        // the SW1 window bounds.
        AttachParameter<Switch1AdaptiveSetPoint1Parameter>()
            .WithVariableId("Set Point Low Adaptive (SW1)")
            .WithSubIndex(0)
            .WithTitle("Set point low")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(1000d);
        AttachParameter<Switch1AdaptiveSetPoint2Parameter>()
            .WithVariableId("Set Point High Adaptive (SW1)")
            .WithSubIndex(0)
            .WithTitle("Set point high")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(1000d);
        // Attached before the adaptive damping here, while SW2 attaches its counterpart after it.
        AttachParameter<Switch1StableDetectionAdaptive>();
        // Same 100 to 10000 ms range as the plain damping time, under a separate variable for
        // adaptive mode.
        AttachParameter<Switch1DampingAdaptiveParameter>()
            .WithVariableId("Damping Adaptive (SW1)")
            .WithSubIndex(0)
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(100d)
            .WithMaxLimit(10000d);
        // Sets no sub-index and has a lower limit of 0.5 rather than 0; the factor is applied last
        // in the chain.
        AttachParameter<Switch1AdaptiveTriggerDistance>()
            .WithVariableId("Trigger distance (SW1)")
            .WithTitle("Trigger distance")
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0.5)
            .WithMaxLimit(50d)
            .WithFactor(WindowTriggerFactor);
        // Uses MeasurementValueScaleFactor directly rather than WindowTriggerFactor, which equals
        // it now; the range is 0 to 100 for both channels.
        AttachParameter<Switch1AdaptiveTriggerStartLevel>()
            .WithVariableId("Startup level (SW1)")
            .WithTitle("Startup level")
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0d)
            .WithMaxLimit(100d);

        // SW2
        AttachParameter<Switch2TriggerTypeParameter>()
            .WithVariableId("Switch trigger type (SW2)")
            .WithSubIndex(0)
            .WithTitle("Switch trigger type")
            .WithOverwritingStates(
                [
                    new(0x02, SwitchTriggerTypeParameterBase.States.Window),
                    new(0x80, SwitchTriggerTypeParameterBase.States.Adaptive)
                ])
            .WithDefaultState(0x80);
        // Maps raw codes 0x00 to 0x04 to PNP, NPN, push-pull, disabled and 4 to 20 mA analog, in
        // that order.
        AttachParameter<Switch2OutputSettingsParameter>()
            .WithVariableId("SW2 function")
            .WithSubIndex(0)
            .WithTitle("SW2 function")
            .WithOverwritingStates(
                [
                    new(0x00, SwitchOutputSettingsParameterBase.States.Pnp),
                    new(0x01, SwitchOutputSettingsParameterBase.States.Npn),
                    new(0x02, SwitchOutputSettingsParameterBase.States.DigitalPushPull),
                    new(0x03, SwitchOutputSettingsParameterBase.States.Disabled),
                    new(0x04, SwitchOutputSettingsParameterBase.States.Analog4To20mA)
                ]);
        // Same raw mapping as the SW1 polarity.
        AttachParameter<Switch2OutputPolarityParameter>()
            .WithVariableId("Switch polarity (SW2)")
            .WithSubIndex(0)
            .WithTitle("Switch polarity")
            .WithOverwritingStates([
                new(0x00, PolarityParameterBase.States.NormallyOpenNo),
                new(0x01, PolarityParameterBase.States.NormallyClosedNc)
            ]);
        AttachParameter<Switch2AdaptiveAdvancedSetupParameter>();
        AttachParameter<Switch2RemoteTeachParameter>();
        // Capped at 100 where the SW1 window max is capped at 1000; window min and both adaptive
        // set points for SW2 use the same 100 cap.
        AttachParameter<Switch2WindowMaxParameter>()
            .WithVariableId("Switching window max (SW2)")
            .WithSubIndex(0)
            .WithTitle("Switching window max")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100d);
        AttachParameter<Switch2WindowMinParameter>()
            .WithVariableId("Switching window min (SW2)")
            .WithSubIndex(0)
            .WithTitle("Switching window min")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100d);
        AttachParameter<Switch2HysteresisParameter>()
            .WithVariableId("Trigger hysteresis (SW2)")
            .WithSubIndex(0)
            .WithTitle("Trigger hysteresis")
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(50d);
        // Identical range and unit to the SW1 damping time.
        AttachParameter<Switch2DampingTimeParameter>()
            .WithVariableId("Damping (SW2)")
            .WithSubIndex(0)
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(100d)
            .WithMaxLimit(10000d);
        AttachParameter<Switch2AdaptiveSetPoint1Parameter>()
            .WithVariableId("Set Point Low Adaptive (SW2)")
            .WithSubIndex(0)
            .WithTitle("Set point low")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100d);
        AttachParameter<Switch2AdaptiveSetPoint2Parameter>()
            .WithVariableId("Set Point High Adaptive (SW2)")
            .WithSubIndex(0)
            .WithTitle("Set point high")
            .WithUnit(Unit.Millimeter)
            .WithFactor(WindowTriggerFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100d);
        // Registered before the stable-detection parameter, the reverse of the SW1 order.
        AttachParameter<Switch2DampingAdaptiveParameter>()
            .WithVariableId("Damping Adaptive (SW2)")
            .WithSubIndex(0)
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(100d)
            .WithMaxLimit(10000d);
        AttachParameter<Switch2StableDetectionAdaptive>();
        // Same 0.5 to 50 range and factor as the SW1 trigger distance, again without a sub-index.
        AttachParameter<Switch2AdaptiveTriggerDistance>()
            .WithVariableId("Trigger distance (SW2)")
            .WithTitle("Trigger distance")
            .WithUnit(Unit.Millimeter)
            .WithMinLimit(0.5)
            .WithMaxLimit(50d)
            .WithFactor(WindowTriggerFactor);
        AttachParameter<Switch2AdaptiveTriggerStartLevel>()
            .WithVariableId("Startup level (SW2)")
            .WithTitle("Startup level")
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0d)
            .WithMaxLimit(100d);
        // Zoom from and zoom to share the measurement factor and the range 0 to 1000.
        AttachParameter<AnalogZoomFromParameter>()
            .WithVariableId("Zoom from")
            .WithSubIndex(0)
            .WithTitle("Zoom from")
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0d)
            .WithMaxLimit(1000d);
        AttachParameter<AnalogZoomToParameter>()
            .WithVariableId("Zoom to")
            .WithSubIndex(0)
            .WithTitle("Zoom to")
            .WithUnit(Unit.Millimeter)
            .WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0d)
            .WithMaxLimit(1000d);
        // Sets no unit, factor or limits, only variable, title and sub-index.
        AttachParameter<ReverseAnalogOutputParameter>()
            .WithVariableId("Reverse")
            .WithTitle("Reverse")
            .WithSubIndex(0);

        // LED
        AttachParameter<LedStatusParameter>()
            .WithVariableId("LED_Status")
            .WithSubIndex(0)
            .WithUpdateIntervalMs(1000)
            .WithTitle("Led");
        // Maps raw codes 0x00 to 0x06 to seven states and is refreshed every 1000 ms, like the LED
        // status above.
        AttachParameter<DeviceStateParameter>()
            .WithVariableId("Product_Status_Failure_Definition")
            .WithSubIndex(0)
            .WithOverwritingStates([
                new(0x00, DeviceStateParameter.States.ObjectReached),
                new(0x01, DeviceStateParameter.States.BelowWindow),
                new(0x02, DeviceStateParameter.States.AboveWindow),
                new(0x03, DeviceStateParameter.States.Excessive),
                new(0x04, DeviceStateParameter.States.MeasuringRangeExceeded),
                new(0x05, DeviceStateParameter.States.TooClose),
                new(0x06, DeviceStateParameter.States.ReflectionMissing)
            ])
            .WithUpdateIntervalMs(1000);

        // Teach
        AttachParameter<QTeachParameter>();

        // Runs last, so the base's parameters come after every parameter registered here.
        base.AttachParameters();
    }
}
