/*
 * Computes the permitted ranges for the user LRV from the sensor class, the current URV and the
 * temperature unit, and exposes them as a limiter. The constructor installs CalcLimiterFunc on the
 * wrapped calculated parameter, which evaluates it with the source parameters registered in
 * GetBuilder. Each range keeps the LRV at least one span away from the URV, on either side of it.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class UserLrvLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    public UserLrvLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// Must be assigned before the limiter is computed, because every temperature and resistance
    /// bound below is read from it.
    /// </summary>
    public DeviceSpecificValues SpecificValues { get; set; }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        SensorTypeClassParameter classType = GetSourceParameter<SensorTypeClassParameter>();
        double urv = GetSourceParameter<UserUrvParameter>().ScaledValue;
        TemperatureUnitVirtualParameter temperatureUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        double span = temperatureUnitParameter.GetTemperatureSpanForUnit();
        Func<double, double> converter = temperatureUnitParameter.GetTemperatureUnitConverterToScaled();

        if (classType.IsRtd())
        {
            // The first range runs from the converted device minimum up to one span below the URV.
            var limiters = new List<NumericLimiter>()
            {
                new(converter(SpecificValues.TemperatureLrvMinimum), urv - span)
            };
            // The upper range, from one span above the URV to the converted maximum, is added only
            // when it is non-empty, so a URV near the top leaves a single range.
            if (urv + span < converter(SpecificValues.TemperatureLrvMaximum))
                limiters.Add(new NumericLimiter(urv + span, converter(SpecificValues.TemperatureLrvMaximum)));
            return new NumericMultiLimiter(limiters);
        }
        if (classType.IsOhmOrPotmeter())
        {
            // Resistance bounds skip unit conversion. With minimum 0, maximum 400, span 10 and URV
            // 395, the first range is 0 to 385, and 405 is not below 400, so only that range is
            // returned.
            var limiters = new List<NumericLimiter>()
            {
                new(SpecificValues.ResistanceMinimum, urv - SpecificValues.ResistanceSpan)
            };
            if (urv + SpecificValues.ResistanceSpan < SpecificValues.ResistanceMaximum)
                limiters.Add(new NumericLimiter(urv + SpecificValues.ResistanceSpan, SpecificValues.ResistanceMaximum));
            return new NumericMultiLimiter(limiters);
        }
        // Any other sensor class yields a degenerate range from 0 to 0.
        return new NumericLimiter(0, 0);
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new CalculatedFloatParameterBuilder<UserLrvLimitProvidingParameter>()
            .WithSourceParameter<SensorTypeClassParameter>()
            .WithSourceParameter<UserUrvParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>();
}
