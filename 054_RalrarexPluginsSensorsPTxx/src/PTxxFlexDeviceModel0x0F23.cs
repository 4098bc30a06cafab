/*
 * Builds the device model for one Flex PTxx variant by adding its own parameters to the Flex base
 * model's set and replacing the calibration collection. AttachParameters runs the base attachment
 * first and then binds each variant parameter to a device variable id and sub-index. It gives most
 * of them a title, and the enumerated ones a mapping from raw device codes to states. Set points
 * and calibration points are wrapped in converter decorators driven by the unit selection
 * parameter, as is the hysteresis with its own converter type. The two constructors only forward
 * to the matching base constructors.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Conversion;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;

namespace Ralrarex.Plugins.Sensors.PTxx;

public class PTxxFlexDeviceModel0x0F23 : PTxxFlexDeviceModelBase
{
    /// <summary>
    /// This overload passes the factory reset strategy factory on to the base, which builds a
    /// strategy from it. Through the other overload the strategy stays null, so PerformFactoryReset
    /// does nothing.
    /// </summary>
    public PTxxFlexDeviceModel0x0F23(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory)
    {
    }

    public PTxxFlexDeviceModel0x0F23(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) : base(sensor,
        variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
    {
    }

    protected override void AttachParameters()
    {
        // In the Flex base this attaches the temperature unit parameters and then that base's own
        // parameters, all before the variant parameters below.
        base.AttachParameters();

        // Codes come from ConnectionType, so raw values 1 to 3 select 2-, 3- or 4-wire.
        AttachParameter<ConnectionTypeParameter>().WithStates<ConnectionType>();

        AttachParameter<RtdTypeFloatParameter>();

        // The three tag parameters keep their general types but are bound to this device's tag
        // variables and renamed.
        AttachParameter<ApplicationTagParameter>().WithVariableId("LocationTag").WithTitle("Location tag");
        AttachParameter<DescriptionParameter>().WithVariableId("FunctionTag").WithTitle("Function tag");
        AttachParameter<MessageParameter>().WithVariableId("AppSpecificTag").WithTitle("App specific tag");

        AttachParameter<InputDampingParameter>()
            .WithVariableId("Input Damping")
            .WithSubIndex(0);

        // Replaces the parameter's state mapping with device codes 1 to 4; for example, a raw
        // value of 3 reads as OutputFloating.
        AttachParameter<AnalogOutputAlarmModeParameter>()
            .WithVariableId("Alarm behavior")
            .WithSubIndex(0)
            .WithTitle("Alarm mode")
            .WithOverwritingStates([
                new DeviceState(1, AnalogOutputAlarmModeParameter.States.OutputHigh),
                new DeviceState(2, AnalogOutputAlarmModeParameter.States.OutputLow),
                new DeviceState(3, AnalogOutputAlarmModeParameter.States.OutputFloating),
                new DeviceState(4, AnalogOutputAlarmModeParameter.States.OutputFrozen)
            ]);

        // One decorator factory serves both set points; the lambda builds a new converter each
        // time the factory invokes it.
        var floatFactory = ValueConversionVariableDecorator
            .CreateFactory<float?, IUnitSelectionStateParameter>(() => new TemperatureUnitBasedNullableFloatConverter());

        // Set point 1 maps to the lower edge of the switching window and set point 2 to the upper
        // edge. Both take their unit from the temperature unit parameter and their limits from the
        // calculated limiter.
        AttachParameter<Ssc1SetPoint1FloatParameter>()
            .WithVariableId("Switching window min.")
            .WithSubIndex(0)
            .WithTitle("Set point 1")
            .WithUnitProvidingParameter<TemperatureUnitPropertyProvidingParameter>()
            .WithLimiterProvidingParameter<CalculatedTemperatureLimiterProvidingParameter>()
            .WithVariableDecorator(floatFactory);

        AttachParameter<Ssc1SetPoint2FloatParameter>()
            .WithVariableId("Switching window max.")
            .WithSubIndex(0)
            .WithTitle("Set point 2")
            .WithUnitProvidingParameter<TemperatureUnitPropertyProvidingParameter>()
            .WithLimiterProvidingParameter<CalculatedTemperatureLimiterProvidingParameter>()
            .WithVariableDecorator(floatFactory);

        // Limits are fixed at 0 and 65 here rather than supplied by the limiter parameter, and the
        // value goes through its own converter type instead of the shared set-point factory.
        AttachParameter<Ssc1HysteresisWidthFloatParameter>()
            .WithVariableId("Window hysteresis")
            .WithSubIndex(0)
            .WithTitle("Switching hysteresis")
            .WithMinLimit(0).WithMaxLimit(65)
            .WithUnitProvidingParameter<TemperatureUnitPropertyProvidingParameter>()
            .WithVariableDecorator(ValueConversionVariableDecorator
                .CreateFactory<float?, IUnitSelectionStateParameter>(
                    () => new TemperatureUnitBasedHysteresisWidthConverter()));

        // Raw 0 is normal logic and raw 1 is inverted.
        AttachParameter<Ssc1ConfigLogicSwitchParameter>()
            .WithVariableId("Switch logic")
            .WithSubIndex(0)
            .WithTitle("Switching logic")
            .WithOverwritingStates([
                new DeviceState(0, Ssc1ConfigLogicSwitchParameter.States.Normal),
                new DeviceState(1, Ssc1ConfigLogicSwitchParameter.States.Inverted)
            ]);

        // Four codes map to the opener and closer states in auto or active mode, in that order: 0
        // and 1 are opener, 2 and 3 are closer.
        AttachParameter<Ssc1OutputLogicParameter>()
            .WithVariableId("Switch function")
            .WithSubIndex(0)
            .WithTitle("Switch function")
            .WithOverwritingStates([
                new DeviceState(0, SscOutputSettingsParameterBase.States.State0OpenerAutoMode),
                new DeviceState(1, SscOutputSettingsParameterBase.States.State1OpenerActiveMode),
                new DeviceState(2, SscOutputSettingsParameterBase.States.State2CloserAutoMode),
                new DeviceState(3, SscOutputSettingsParameterBase.States.State3CloserActiveMode)
            ]);

        // The raw value is scaled by the model's AmpereValueScaleFactor.
        AttachParameter<SwitchDampingParameter>()
            .WithVariableId("Switch Damping")
            .WithSubIndex(0)
            .WithFactor(AmpereValueScaleFactor)
            .WithTitle("Switch damping");

        AttachParameter<OutputDampingParameter>()
            .WithVariableId("Output Damping")
            .WithSubIndex(0);

        // States come from the private SensorTypeStates enum, whose numbering is not contiguous.
        AttachParameter<SensorTypeParameter>()
            .WithStates<SensorTypeStates>();
    }

    /// <summary>
    /// Replaces the calibration collection with three measured/calibration pairs, all at sub-index
    /// 0. This method builds its own converter factory instead of reusing the one in
    /// AttachParameters.
    /// </summary>
    protected override void AttachParameterCollections()
    {
        var floatFactory = ValueConversionVariableDecorator
            .CreateFactory<float?, IUnitSelectionStateParameter>(() => new TemperatureUnitBasedNullableFloatConverter());

        CalibrationParameters = new ParameterCollection(new IDeviceParameter[]
        {
            CreateCalibrationFloatParameter("Point1 Measured Value", 0, floatFactory),
            CreateCalibrationFloatParameter("Point1 Calibration Value", 0, floatFactory),
            CreateCalibrationFloatParameter("Point2 Measured Value", 0, floatFactory),
            CreateCalibrationFloatParameter("Point2 Calibration Value", 0, floatFactory),
            CreateCalibrationFloatParameter("Point3 Measured Value", 0, floatFactory),
            CreateCalibrationFloatParameter("Point3 Calibration Value", 0, floatFactory)
        });
    }

    /// <summary>
    /// Numbering starts at 1, so State2 is 2 and State3 is 3; each value carries its description
    /// text in a Description attribute.
    /// </summary>
    public enum ConnectionType
    {
        [Description("2-wire")] State1 = 1,
        [Description("3-wire")] State2,
        [Description("4-wire")] State3
    }

    /// <summary>
    /// State0 is 1 and the following members count up by one, so State5 is 6; State6 jumps to 255.
    /// </summary>
    private enum SensorTypeStates
    {
        [Description("Pt (a=3850), -200...300°C")] State0 = 1,
        [Description("Pt (a=3902), -150...300°C")] State1,
        [Description("Pt (a=3916), -200...300°C")] State2,
        [Description("NI (a=1618), -60...250°C")] State3,
        [Description("CU (a=1428), -50...200°C")] State4,
        [Description("Pt (a=3920), -200...300°C")] State5,
        [Description("User specified")] State6 = 255
    }
}
