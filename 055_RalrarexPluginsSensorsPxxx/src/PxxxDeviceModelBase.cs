/*
 * Declares the shared device model for the Pxxx sensor family: it attaches the commands,
 * parameters and validator that every variant has, and leaves the measurement's parameter, name,
 * unit and number format to subclasses. The base class calls the three Attach overrides, and each
 * one registers items through fluent builders. Many parameters read from the same IO-Link variable
 * and are told apart by sub-index or by their own state table. Temperature readings take their
 * unit from the attached temperature unit parameter, so that parameter must be attached alongside
 * them.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.Pxxx;

public abstract class PxxxDeviceModelBase : DeviceModelBase
{
    /// <summary>
    /// Subclasses supply the primary measurement as a parameter plus its display name, unit and
    /// number format, because these differ between variants while the rest of the model is shared.
    /// </summary>
    public abstract IDeviceParameter MeasurementUnitParameter { get; }
    public abstract string MeasurementName { get; }
    public abstract Unit MeasurementUnit { get; }
    public abstract NumberFormat MeasurementNumberFormat { get; }

    protected PxxxDeviceModelBase(
        ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(
        sensor, variableSyncManager, deviceCommandFactory,
        builderContainer)
    {
    }

    /// <summary>
    /// True when a parameter implementing IPressureUnitParameter is attached. This lets callers
    /// tell pressure variants apart without knowing the concrete subclass.
    /// </summary>
    public bool IsPressureSensor => HasParameter<IPressureUnitParameter>();

    /// <summary>
    /// Attaches both static teach set-point commands and the two reset commands.
    /// base.AttachCommands runs last, after these four.
    /// </summary>
    protected override void AttachCommands()
    {
        AttachCommand<StaticTeachSetPoint1Command>();
        AttachCommand<StaticTeachSetPoint2Command>();
        // Only this command gets a custom title. The other commands keep whatever title their
        // builder supplies.
        AttachCommand<FactoryAdjustmentsResetCommand>().WithTitle("Reset custom calibration");
        AttachCommand<FactoryResetCommand>();

        base.AttachCommands();
    }

    /// <summary>
    /// Registers every shared parameter, then calls base.AttachParameters last. Builder calls
    /// chained after AttachParameter override the parameter's variable, sub-index, title, scaling
    /// or state table.
    /// </summary>
    protected override void AttachParameters()
    {
        // The overwriting states replace the parameter's own value table: raw 13, 14 and 29 map to
        // Celsius, Fahrenheit and Kelvin. Any other raw value has no entry here.
        AttachParameter<TemperatureUnitParameter>()
            .WithVariableId("V_Unit_Selection")
            .WithTitle("Temperature unit")
            .WithOverwritingStates(new DeviceState(13, Unit.Celsius, "Celsius"),
                new DeviceState(14, Unit.Fahrenheit, "Fahrenheit"),
                new DeviceState(29, Unit.Kelvin, "Kelvin"));
        // Reads sub-index 32 of the response delay variable. The 0.001 factor, Second unit and
        // three-decimal format together set how the value is scaled and shown.
        AttachParameter<ResponseDelayParameter>()
            .WithVariableId("V_SSC_ResponseDelay")
            .WithSubIndex(32)
            .WithNumberFormat(NumberFormat.ThreeDecimal)
            .WithUnit(Unit.Second)
            .WithFactor(0.001)
            .WithTitle("Input damping");

        AttachParameter<AnalogOutputLowerLimitParameter>();
        AttachParameter<AnalogOutputUpperLimitParameter>();
        AttachParameter<ErrorCurrentParameter>();
        AttachParameter<SscResponseDelayParameter>();
        // Output 1 offers raw states 0 to 3.
        AttachParameter<Ssc1OutputLogicParameter>()
            .WithTitle("Output 1 circuit")
            .WithOverwritingStates(
                new DeviceState(0, SscOutputSettingsParameterBase.States.Normal),
                new DeviceState(1, SscOutputSettingsParameterBase.States.NormallyClosed),
                new DeviceState(2, SscOutputSettingsParameterBase.States.NormallyOpen),
                new DeviceState(3, SscOutputSettingsParameterBase.States.Window));
        AttachParameter<Sw1Output1FunctionParameter>();
        AttachParameter<Sw1Output1OverlayFunctionParameter>();
        // Output 2 uses the same values 0 to 3 as output 1 and adds raw 4 as AlarmNormallyOpen, so
        // the two outputs accept different ranges.
        AttachParameter<Ssc2OutputLogicParameter>()
            .WithTitle("Output 2 circuit")
            .WithOverwritingStates(
                new DeviceState(0, SscOutputSettingsParameterBase.States.Normal),
                new DeviceState(1, SscOutputSettingsParameterBase.States.NormallyClosed),
                new DeviceState(2, SscOutputSettingsParameterBase.States.NormallyOpen),
                new DeviceState(3, SscOutputSettingsParameterBase.States.Window),
                new DeviceState(4, SscOutputSettingsParameterBase.States.AlarmNormallyOpen));
        AttachParameter<Sw2Output1FunctionParameter>();
        AttachParameter<Sw2Output2OverlayFunctionParameter>();
        // Polarity and switch mode for switching channel 1 both read V_SSP_SSC01_Config. Each
        // parameter applies its own state table to that one variable.
        AttachParameter<Ssc1PolarityParameter>()
            .WithVariableId("V_SSP_SSC01_Config")
            .WithTitle("Logic")
            .WithOverwritingStates(
                new DeviceState(0, PolarityParameterBase.States.HighActive, "High-active"),
                new DeviceState(1, PolarityParameterBase.States.LowActive, "Low-active"));
        AttachParameter<Ssc1SwitchModeParameter>()
            .WithVariableId("V_SSP_SSC01_Config")
            .WithTitle("Mode")
            .WithOverwritingStates(
                new DeviceState(0, SscSwitchModeParameterBase.States.SwitchPointLower),
                new DeviceState(1, SscSwitchModeParameterBase.States.Disabled),
                new DeviceState(2, SscSwitchModeParameterBase.States.SwitchPointUpper),
                new DeviceState(3, SscSwitchModeParameterBase.States.Window));
        // Channel 2 repeats the channel 1 layout on V_SSP_SSC02_Config, with the same polarity and
        // mode values.
        AttachParameter<Ssc2PolarityParameter>()
            .WithVariableId("V_SSP_SSC02_Config")
            .WithTitle("Logic")
            .WithOverwritingStates(
                new DeviceState(0, PolarityParameterBase.States.HighActive, "High-active"),
                new DeviceState(1, PolarityParameterBase.States.LowActive, "Low-active"));
        AttachParameter<Ssc2SwitchModeParameter>()
            .WithVariableId("V_SSP_SSC02_Config")
            .WithTitle("Mode")
            .WithOverwritingStates(
                new DeviceState(0, SscSwitchModeParameterBase.States.SwitchPointLower),
                new DeviceState(1, SscSwitchModeParameterBase.States.Disabled),
                new DeviceState(2, SscSwitchModeParameterBase.States.SwitchPointUpper),
                new DeviceState(3, SscSwitchModeParameterBase.States.Window));

        // Only raw values 1 and 2 are mapped, one per teach channel, and no state is defined for
        // 0.
        AttachParameter<TeachChannelSelectionParameter>()
            .WithVariableId("V_SSP_TeachSelect")
            .WithOverwritingStates(
                new DeviceState(1, TeachChannelSelectionParameter.States.Channel1),
                new DeviceState(2, TeachChannelSelectionParameter.States.Channel2));
        AttachParameter<TeachStateParameter>().WithVariableId("V_SSP_TeachResult").WithTitle("State");

        // Layout maps raw 18 to normal and 19 to rotated by 180 degrees.
        // DisplayOrientationParameter is attached separately below.
        AttachParameter<DisplayLayoutParameter>().WithOverwritingStates(
            new DeviceState(18, DisplayLayoutParameter.States.Normal),
            new DeviceState(19, DisplayLayoutParameter.States.Rotate180)
        );
        AttachParameter<DisplayLanguageParameter>();
        AttachParameter<DisplayMenuTimeoutParameter>();
        AttachParameter<BacklightColorParameter>();
        AttachParameter<BacklightIntensityParameter>();
        AttachParameter<DisplayOrientationParameter>();
        AttachParameter<DisplayPassKeyEnableParameter>();
        AttachParameter<DisplayPasskeyParameter>();
        AttachParameter<DisplayWarningsEnableParameter>();
        AttachParameter<DisplayWarningIndicationParameter>();
        AttachParameter<DisplayLowWarningIndicationParameter>();
        AttachParameter<DisplayHighWarningIndicationParameter>();
        AttachParameter<DisplayLowWarningColorParameter>();
        AttachParameter<DisplayHighWarningColorParameter>();
        AttachParameter<DisplayLowErrorIndicationParameter>();
        AttachParameter<DisplayHighErrorIndicationParameter>();
        AttachParameter<DisplayLowErrorColorParameter>();
        AttachParameter<DisplayHighErrorColorParameter>();
        AttachParameter<DisplayLowLimitMessageParameter>();
        AttachParameter<DisplayHighLimitMessageParameter>();

        AttachParameter<InputSimulationParameter>();
        AttachParameter<FourToTwentyMaOutputSimulationParameter>();
        AttachParameter<FourTwentyMaOutputSimulationValueParameter>();

        AttachParameter<LocalParametrizationAccessLockParameter>();
        AttachParameter<LocalUserInterfaceLockParameter>().WithTitle("Local user interface");

        // The three temperature parameters share V_Device_Temperature. Min and max read
        // sub-indices 4 and 5, the current temperature sets no sub-index, and all three take their
        // unit from TemperatureUnitParameter.
        AttachParameter<DeviceStateParameter>();
        AttachParameter<TemperatureLifeTimeMinParameter>()
            .WithVariableId("V_Device_Temperature")
            .WithSubIndex(4)
            .WithUnitProvidingParameter<TemperatureUnitParameter>()
            .WithTitle("Min. device temperature");
        AttachParameter<TemperatureLifeTimeMaxParameter>()
            .WithVariableId("V_Device_Temperature")
            .WithSubIndex(5)
            .WithUnitProvidingParameter<TemperatureUnitParameter>()
            .WithTitle("Max. device temperature");
        AttachParameter<DeviceTemperatureParameter>()
            .WithVariableId("V_Device_Temperature")
            .WithUnitProvidingParameter<TemperatureUnitParameter>()
            .WithTitle("Device temperature current");

        // Power-up and lifetime operation time both read V_Operation_Time with no sub-index. Only
        // the lifetime one is retitled.
        AttachParameter<OperationTimePowerUpParameter>()
            .WithVariableId("V_Operation_Time");
        AttachParameter<OperationTimeLifeTimeParameter>()
            .WithVariableId("V_Operation_Time")
            .WithTitle("Lifetime operation time");
        // Boot cycles read sub-index 2 of V_Power_Cycles.
        AttachParameter<BootCyclesLifeTimeParameter>()
            .WithVariableId("V_Power_Cycles")
            .WithSubIndex(2);

        base.AttachParameters();
    }

    /// <summary>
    /// Attaches a single IoddValidator built with the arguments 1, 0, 0. This override does not
    /// call base.AttachValidators.
    /// </summary>
    protected override void AttachValidators()
    {
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
