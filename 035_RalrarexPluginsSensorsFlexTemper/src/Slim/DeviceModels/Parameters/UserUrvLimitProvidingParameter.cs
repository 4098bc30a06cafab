/*
 * Computes the permitted ranges for the user URV from the sensor class, the current LRV and the
 * temperature unit, mirroring the LRV limiter with the roles swapped. The constructor installs
 * CalcLimiterFunc on the wrapped calculated parameter, which evaluates it with the source
 * parameters registered in GetBuilder. In both sensor branches, the first range lies at least one
 * span above the LRV, and a second range below the LRV is added only when there is room for it.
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

public class UserUrvLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    public UserUrvLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// Must be assigned before the limiter is computed, because all device bounds and the
    /// resistance span are read from it.
    /// </summary>
    public DeviceSpecificValues SpecificValues { get; set; }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        SensorTypeClassParameter classType = GetSourceParameter<SensorTypeClassParameter>();
        float lrv = GetSourceParameter<UserLrvParameter>().Value;
        TemperatureUnitVirtualParameter temperatureUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        Func<double, double> converter = temperatureUnitParameter.GetTemperatureUnitConverterToScaled();
        double span = temperatureUnitParameter.GetTemperatureSpanForUnit();
        if (classType.IsRtd())
        {
            // The first range starts one span above the LRV and ends at the converted device
            // maximum.
            var limiters = new List<NumericLimiter>()
            {
                new(lrv + span, converter(SpecificValues.TemperatureUrvMaximum))
            };
            // The lower range, from the converted minimum up to one span below the LRV, is added
            // only when it is non-empty.
            if (lrv - span > converter(SpecificValues.TemperatureUrvMinimum))
                limiters.Add(new NumericLimiter(converter(SpecificValues.TemperatureUrvMinimum), lrv - span));
            return new NumericMultiLimiter(limiters);
        }
        if (classType.IsOhmOrPotmeter())
        {
            // With minimum 0, maximum 400, span 10 and LRV 50, the ranges are 60 to 400 and 0 to
            // 40. With LRV 5, 5 - 10 is not above 0, so only 15 to 400 remains.
            var limiters = new List<NumericLimiter>()
            {
                new(lrv + SpecificValues.ResistanceSpan, SpecificValues.ResistanceMaximum)
            };
            if (lrv - SpecificValues.ResistanceSpan > SpecificValues.ResistanceMinimum)
                limiters.Add(new NumericLimiter(SpecificValues.ResistanceMinimum, lrv - SpecificValues.ResistanceSpan));
            return new NumericMultiLimiter(limiters);
        }
        // Other sensor classes get a degenerate range from 0 to 0.
        return new NumericLimiter(0, 0);
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new CalculatedFloatParameterBuilder<UserUrvLimitProvidingParameter>()
            .WithSourceParameter<SensorTypeClassParameter>()
            .WithSourceParameter<UserLrvParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>();
}
