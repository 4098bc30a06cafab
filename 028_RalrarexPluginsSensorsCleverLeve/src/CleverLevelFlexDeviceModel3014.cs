/*
 * Builds the device model for one level-sensor variant by filling in the attach hooks of its
 * graph-capable base model, whose measurement value type is long?. Each override registers
 * signals, commands or parameters through fluent builders that bind device variable ids,
 * sub-indices, state tables, units, display formats, scale factors and limits. The signal and
 * command overrides attach their own entries first and then call the base hook. The parameter
 * override calls no base hook. The properties give the graph a 0 to 100 X range and reuse the
 * inherited MeasurementValueScaleFactor. The switch-point and hysteresis parameters use that same
 * factor.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Signals;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Device model for the 3014 variant; the constructor forwards all dependencies unchanged to the
/// base and passes false as the final base argument.
/// </summary>
public class CleverLevelFlexDeviceModel3014 : CleverLevelFlexDeviceModelWithGraphBase<long?>
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CleverLevelFlexDeviceModel3014"/> class.
    /// </summary>
    /// <param name="sensor">An instance of <see cref="ISensor"/> representing the sensor.</param>
    /// <param name="variableSyncManager">An instance of <see cref="IVariableSyncManager"/> used for variable synchronization.</param>
    /// <param name="deviceCommandFactory">An instance of <see cref="IDeviceCommandFactory"/> used for creating device commands.</param>
    /// <param name="builderContainer">An instance of <see cref="IBuilderContainer"/> used for building device model components.</param>
    /// <param name="flexParameterValueChangeHandlerFactory">An instance of <see cref="IFlexParameterValueChangeHandlerFactory"/> used for creating value change handlers for flex parameters.</param>
    /// <param name="factoryResetStrategyFactory">An instance of <see cref="IFlexFactoryResetStrategyFactory"/> used for creating factory reset strategies for flex parameters.</param>
    public CleverLevelFlexDeviceModel3014(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer,
            flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory, false)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Upper bound of the measurement graph's X axis, matching the 0 to 100 percent limits placed
    /// on the switch points and hysteresis below.
    /// </summary>
    public override int MeasurementXMax => 100;

    /// <summary>
    /// Uses the same inherited scale factor as the switch-point parameters, so window trigger
    /// values and the stored switch points are scaled alike.
    /// </summary>
    public override double WindowTriggerFactor => MeasurementValueScaleFactor;

    /// <summary>
    /// The three-point graph uses that same inherited scale factor, keeping graph points consistent
    /// with the switch points.
    /// </summary>
    public override double ThreePointGraphFactor => MeasurementValueScaleFactor;

    #endregion

    #region Methods

    protected override void AttachSignals()
    {
        // Binds the numeric measurement to variable "MeasurementProcessValueX" with factor 0.1; if
        // the factor multiplies the raw value, a raw 523 becomes 52.3.
        AttachSignal<MeasurementNumericSignal>().WithId("MeasurementProcessValueX").WithFactor(0.1f);
        AttachSignal<LbfsStateSignal>();

        // Called after the local signals, so these two are registered before whatever the base
        // attaches.
        base.AttachSignals();
    }

    protected override void AttachCommands()
    {
        // The factory reset command writes the value 0 (ulong) to the device variable "Factory
        // reset".
        AttachCommand<FactoryResetCommand>().WithVariableId("Factory reset").WithValue(0ul);

        // Local command first, then any commands the base adds.
        base.AttachCommands();
    }

    /// <summary>
    /// Unlike the signal and command hooks, this override does not call the base implementation, so
    /// the parameter set is exactly the one listed here.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<ApplicationTagParameter>();
        AttachParameter<TypeNumberParameter>();
        // The three user date parts are bound to explicit device variable ids instead of the
        // parameters' defaults.
        AttachParameter<UserDateDayParameter>().WithVariableId("UserDateDay");
        AttachParameter<UserDateMonthParameter>().WithVariableId("UserDateMonth");
        AttachParameter<UserDateYearParameter>().WithVariableId("UserDateYear");
        AttachParameter<ProductionDateYearParameter>();
        AttachParameter<ProductionDateMonthParameter>();
        AttachParameter<ProductionDateDayParameter>();
        // The calculated production date is derived from the three production date parameters
        // attached just above and names them as its sources.
        AttachParameter<ProductionDateCalculatedParameter>()
            .WithSourceParameter<ProductionDateYearParameter>()
            .WithSourceParameter<ProductionDateMonthParameter>()
            .WithSourceParameter<ProductionDateDayParameter>();
        // The output circuit setting maps only two raw device values: 2 to PNP and 3 to NPN. The
        // title shown is "Output circuit".
        AttachParameter<Switch1OutputSettingsParameter>().WithVariableId("SwitchOutputCircuit")
            .WithTitle("Output circuit")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(2, Switch1OutputSettingsParameter.States.Pnp),
                new(3, Switch1OutputSettingsParameter.States.Npn)
            });
        AttachParameter<Switch1OutputFunctionParameter>();
        AttachParameter<Switch2OutputFunctionParameter>();
        AttachParameter<Switch1OverlayFunctionNpnParameter>();
        AttachParameter<Switch1OverlayFunctionPnpParameter>();
        AttachParameter<Switch2OverlayFunctionNpnParameter>();
        AttachParameter<Switch2OverlayFunctionPnpParameter>();

        // Switching signal channel 1 mode at sub-index 0 of "Ssc1Configuration", where raw values
        // 0 to 3 map to normally open, normally closed, window normally open and window normally
        // closed.
        AttachParameter<Ssc1SwitchModeParameter>().WithVariableId("Ssc1Configuration")
            .WithSubIndex(0)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, Ssc1SwitchModeParameter.States.NormallyOpen),
                new(1, Ssc1SwitchModeParameter.States.NormallyClosed),
                new(2, Ssc1SwitchModeParameter.States.WindowNormallyOpen),
                new(3, Ssc1SwitchModeParameter.States.WindowNormallyClose)
            });

        // Switch point 1 of channel 1 is a percentage shown with one decimal and scaled by the
        // shared measurement factor. Its limits are 0 and 100.
        AttachParameter<Switch1WindowMinParameter>().WithVariableId("Ssc1Sp1").WithTitle("Switch point 1")
            .WithSubIndex(0).WithNumberFormat(NumberFormat.OneDecimal)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100);
        // Switch point 2 uses the same format, factor and limits as switch point 1; together they
        // bound the switching window.
        AttachParameter<Switch1WindowMaxParameter>().WithVariableId("Ssc1Sp2").WithTitle("Switch point 2")
            .WithSubIndex(0).WithNumberFormat(NumberFormat.OneDecimal)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100);
        // Channel 1 logic, where raw value 0 is normal and 1 is inverted.
        AttachParameter<Ssc1PolarityParameter>().WithVariableId("Ssc1Logic")
            .WithSubIndex(0)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, Ssc1PolarityParameter.States.Normal),
                new(1, Ssc1PolarityParameter.States.Inverted)
            });
        // Hysteresis is scaled like the switch points but shown with at most one decimal place, so
        // whole values need no trailing zero.
        AttachParameter<Switch1HysteresisParameter>().WithVariableId("Ssc1Hysteresis")
            .WithSubIndex(0).WithTitle("Hysteresis").WithNumberFormat(NumberFormat.UpToOneDecimalPlace)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100);
        // Damping is shown in seconds with factor 0.001, so a raw 1500 becomes 1.5 s. The limits
        // are 0 and 60.
        AttachParameter<Switch1DampingTimeParameter>().WithVariableId("Ssc1Damping")
            .WithSubIndex(0).WithTitle("Damping").WithNumberFormat(NumberFormat.UpToOneDecimalPlace)
            .WithUnit(Unit.Second).WithFactor(0.001)
            .WithMinLimit(0)
            .WithMaxLimit(60);

        // Channel 2 repeats the channel 1 setup with the "Ssc2" variable ids and the same raw
        // state values 0 to 3.
        AttachParameter<Ssc2SwitchModeParameter>().WithVariableId("Ssc2Configuration")
            .WithSubIndex(0)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, Ssc2SwitchModeParameter.States.NormallyOpen),
                new(1, Ssc2SwitchModeParameter.States.NormallyClosed),
                new(2, Ssc2SwitchModeParameter.States.WindowNormallyOpen),
                new(3, Ssc2SwitchModeParameter.States.WindowNormallyClose)
            });
        // Same format, factor and 0 to 100 limits as channel 1 switch point 1; the title is set at
        // the end of the chain here.
        AttachParameter<Switch2WindowMinParameter>().WithVariableId("Ssc2Sp1")
            .WithSubIndex(0).WithNumberFormat(NumberFormat.OneDecimal)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100).WithTitle("Switch point 1");
        AttachParameter<Switch2WindowMaxParameter>()
            .WithVariableId("Ssc2Sp2").WithTitle("Switch point 2")
            .WithSubIndex(0).WithNumberFormat(NumberFormat.OneDecimal)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100);
        // Channel 2 logic uses the same 0 = normal, 1 = inverted mapping as channel 1.
        AttachParameter<Ssc2PolarityParameter>().WithVariableId("Ssc2Logic").WithSubIndex(0)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, Ssc2PolarityParameter.States.Normal),
                new(1, Ssc2PolarityParameter.States.Inverted)
            });
        AttachParameter<Switch2HysteresisParameter>().WithVariableId("Ssc2Hysteresis")
            .WithSubIndex(0).WithTitle("Hysteresis").WithNumberFormat(NumberFormat.UpToOneDecimalPlace)
            .WithUnit(Unit.Percentage).WithFactor(MeasurementValueScaleFactor)
            .WithMinLimit(0)
            .WithMaxLimit(100);
        // Channel 2 damping uses the same 0.001 seconds factor and 0 to 60 limits as channel 1.
        AttachParameter<Switch2DampingTimeParameter>().WithVariableId("Ssc2Damping")
            .WithSubIndex(0).WithTitle("Damping").WithNumberFormat(NumberFormat.UpToOneDecimalPlace)
            .WithUnit(Unit.Second).WithFactor(0.001)
            .WithMinLimit(0)
            .WithMaxLimit(60);
        // The remaining parameters are attached with their default builder settings and no
        // variable id override.
        AttachParameter<PeriodTimeParameter>();
        AttachParameter<LedErrorIndicationParameter>();
        AttachParameter<GreenLedFunctionParameter>();
        AttachParameter<BlueLedFunctionParameter>();
        AttachParameter<Lbfs2GraphParameter>();
        AttachParameter<StatesParameter>();
        // The calculated device status parameter is attached last, after the states parameter.
        AttachParameter<DeviceStatusCalculatedParameter>();
    }

    #endregion
}
