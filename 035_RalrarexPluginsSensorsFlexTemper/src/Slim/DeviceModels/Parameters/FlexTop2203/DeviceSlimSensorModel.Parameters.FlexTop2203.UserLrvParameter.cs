/*
 * Presents the lower range value as a calculated float with no storage of its own. A read converts
 * the raw TMinParameter count into engineering units. A write converts back and stores the count
 * in TMinParameter. The input signal chooses both the formula and the reported unit, and for
 * signal code 0 the temperature unit parameter adds a Celsius/Fahrenheit conversion.
 * UserLrvLimitProvidingParameter, named in the builder, supplies the allowed range.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

public class UserLrvParameter : CalculatedFloatParameterDecoratorBase
{
    /// <summary>
    /// The three delegates replace the wrapped parameter's behaviour, so every read, write and unit
    /// query on it is routed through the methods below.
    /// </summary>
    public UserLrvParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        Parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        Parameter.WriteScaledValueAction = CalcRawValueFunc;
        Parameter.CalcUnitFunc = CalcUnitFunc;
    }
    
    /// <summary>
    /// Only a thermocouple signal reports a temperature unit, chosen by the temperature unit
    /// parameter. Millivolt input reports mV, and any other signal falls back to volts.
    /// </summary>
    private Unit CalcUnitFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var sourceParameter = GetSourceParameter<InputSignalParameter>();
        var inputSignal = (InputSignalParameter.States)sourceParameter.Value;
        var tempUnit = (TemperatureUnitVirtualParameter.States)GetSourceParameter<TemperatureUnitVirtualParameter>().Value;
        switch (inputSignal)
        {
            case InputSignalParameter.States.ThermoCouple:
                return tempUnit is TemperatureUnitVirtualParameter.States.Celsius ? Unit.Celsius : Unit.Fahrenheit;
            case InputSignalParameter.States.MilliVolt:
                return Unit.Millivolt;
            default:
                return Unit.Volt;
        }
    }

    /// <summary>
    /// Signal code 0 scales raw counts at 0.05 per step with an offset of -250 and then applies the
    /// unit converter, so raw 7000 gives 7000*0.05-250 = 100 before conversion. Other codes use
    /// 0.005 per step around 20000, so raw 22000 gives 10.
    /// </summary>
    private double CalcScaledValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> s)
    {
        var inputSignal = (int)GetSourceParameter<InputSignalParameter>().Value;
        var tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var parameter = GetSourceParameter<TMinParameter>();
        var conversionFunction = Extensions.GetTemperatureUnitConverterToScaled(tempUnitParameter);
            
        return inputSignal switch
        {
            0 => conversionFunction((parameter.Value * 0.05) - 250),
            _ => (parameter.Value -  20000) * 0.005
        };
    }

    /// <summary>
    /// Inverse of CalcScaledValueFunc: the to-raw converter runs before the offset, and Math.Round
    /// with the long cast picks the nearest count. With code 0 and no unit change, 100 stores
    /// (100+250)/0.05 = 7000. A value between steps is rounded, so reading it back can differ
    /// slightly from what was written.
    /// </summary>
    private void CalcRawValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, double scaledValue)
    {
        var inputSignal = (int)GetSourceParameter<InputSignalParameter>().Value;
        var tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var parameter = GetSourceParameter<TMinParameter>();
        var conversionFunction = Extensions.GetTemperatureUnitConverterToRaw(tempUnitParameter);
            
        switch (inputSignal)
        {
            case 0:
                parameter.ScaledValue = (long)(Math.Round((conversionFunction(scaledValue) + 250) / 0.05));
                break;
            default:
                parameter.ScaledValue = (long)(Math.Round((scaledValue / 0.005) + 20000));
                break;
        }
    }

    /// <summary>
    /// Declares the three source parameters that the delegates fetch through GetSourceParameter,
    /// and the parameter that provides this value's limits.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<UserLrvParameter>()
            .WithSourceParameter<InputSignalParameter>()
            .WithSourceParameter<TMinParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>()
            .WithLimiterProvidingParameter<UserLrvLimitProvidingParameter>()
            .WithTitle("Value at 4 mA (LRV)");
    }
}
