/*
 * Supplies the allowed range for the upper range value. It is computed from the input signal, the
 * sensor type's temperature span, the current lower range value and the temperature unit.
 * Thermocouple and millivolt signals get a multi-limiter made of a range above the LRV and, when
 * there is room, a range below it. Any other signal gets a single 0 to 0 limiter. UserUrvParameter
 * names this class as its limiter provider.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

public class UserUrvLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    public UserUrvLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        Parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// The sensor type's minimum and maximum pass through the same unit converter as the LRV, so
    /// the thermocouple bounds are in the unit the LRV is shown in.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var inputSignal = (InputSignalParameter.States)GetSourceParameter<InputSignalParameter>().Value;
        var sensorType = GetSourceParameter<SensorTypeParameter>();
        var lrv = GetSourceParameter<UserLrvParameter>().Value;
        var unitparameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var min = SensorTypeParameter.GetTemperatureMinimum((SensorTypeParameter.States)(int)sensorType.Value);
        var max = SensorTypeParameter.GetTemperatureMaximum((SensorTypeParameter.States)(int)sensorType.Value);
        var conversionFunction = Extensions.GetTemperatureUnitConverterToScaled(unitparameter);
        // With a span of zero, both ranges meet at the LRV itself.
        var minSpan = 0;
        switch (inputSignal)
        {
            case InputSignalParameter.States.ThermoCouple:
            {
                var list = new List<NumericLimiter>();
                list.Add(new NumericLimiter(lrv + minSpan, conversionFunction(max)));
                
                // The lower range is added only when the LRV lies above the converted sensor
                // minimum, which keeps that range from being empty or inverted.
                if (lrv - minSpan > conversionFunction(min))
                    list.Add(new NumericLimiter(conversionFunction(min), lrv - minSpan));
                
                return new NumericMultiLimiter(list);
            }
            case InputSignalParameter.States.MilliVolt:
            {
                // Millivolt bounds are fixed at -10 and 100. An LRV of 0 gives the ranges 0 to 100
                // and -10 to 0, while an LRV of -10 gives only -10 to 100.
                var minimum = -10;
                var maximum = 100;
                var list = new List<NumericLimiter>();
                list.Add(new NumericLimiter(lrv + minSpan, maximum));
                if (lrv - minSpan > minimum)
                {
                    list.Add(new NumericLimiter(minimum, lrv - minSpan));
                }

                return new NumericMultiLimiter(list);
                
            }
            default:
                return new NumericLimiter(0, 0);
        }
    }

    /// <summary>
    /// Lists every source parameter that CalcLimiterFunc reads, including UserLrvParameter, whose
    /// value shapes the ranges.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<UserUrvLimitProvidingParameter>()
            .WithSourceParameter<InputSignalParameter>()
            .WithSourceParameter<SensorTypeParameter>()
            .WithSourceParameter<UserLrvParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>();
    }
}
