/*
 * Presents the upper range value as a calculated float backed by the raw TMaxParameter count. It
 * mirrors the LRV parameter's formulas, unit choice and rounding. Reads convert the count into
 * engineering units, and writes convert the value back and store it in TMaxParameter. The input
 * signal selects the formula and unit. UserUrvLimitProvidingParameter restricts the value so it
 * stays relative to the current LRV.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

public class UserUrvParameter : CalculatedFloatParameterDecoratorBase
{
    /// <summary>
    /// Once these delegates are installed, the wrapped parameter computes its value, unit and
    /// writes only through this class.
    /// </summary>
    public UserUrvParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        Parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        Parameter.WriteScaledValueAction = CalcRawValueFunc;
        Parameter.CalcUnitFunc = CalcUnitFunc;
    }
    
    /// <summary>
    /// A thermocouple signal takes Celsius or Fahrenheit from the temperature unit parameter.
    /// Millivolt input reports mV, and every other signal reports volts.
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
    /// For code 0, raw 9000 gives 9000*0.05-250 = 200 before the unit converter runs. Other codes
    /// give (raw-20000)*0.005, so raw 21000 reads as 5.
    /// </summary>
    private double CalcScaledValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> s)
    {
        var inputSignal = (int)GetSourceParameter<InputSignalParameter>().Value;
        var tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var parameter = GetSourceParameter<TMaxParameter>();
        var conversionFunction = Extensions.GetTemperatureUnitConverterToScaled(tempUnitParameter);
            
        return inputSignal switch
        {
            0 => conversionFunction((parameter.Value * 0.05) - 250),
            _ => (parameter.Value -  20000) * 0.005
        };
    }

    /// <summary>
    /// Reverses the read formula and rounds to the nearest count. With code 0 and no unit change,
    /// 200 stores (200+250)/0.05 = 9000; with another code, 5 stores 5/0.005+20000 = 21000.
    /// </summary>
    private void CalcRawValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, double scaledValue)
    {
        var inputSignal = (int)GetSourceParameter<InputSignalParameter>().Value;
        var tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var parameter = GetSourceParameter<TMaxParameter>();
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
    /// The limiter provider reads this parameter's LRV counterpart, so it needs the same input
    /// signal and unit sources listed here.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<UserUrvParameter>()
            .WithSourceParameter<InputSignalParameter>()
            .WithSourceParameter<TMaxParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>()
            .WithLimiterProvidingParameter<UserUrvLimitProvidingParameter>()
            .WithTitle("Value at 20 mA (URV)");
    }
}
