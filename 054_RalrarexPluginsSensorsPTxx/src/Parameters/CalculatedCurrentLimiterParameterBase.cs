/*
 * Builds a limiter that keeps a value at least a minimum span away from a given temperature
 * parameter, on either side. The parameter is converted to Celsius, the span is subtracted and
 * added, and the two resulting bands are converted back and combined.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class CalculatedCurrentLimiterParameterBase : CalculatedXrvLimiterParameterBase
{
    public CalculatedCurrentLimiterParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
    }

    protected INumericLimiter GetLimiterForParameter(IFloatParameter parameter)
    {
        var minimumSpan = GetMinimumSpan();
        // The span and the fixed -50 to +250 window are in Celsius, so the value is converted
        // before the arithmetic.
        var longValueInCelsius = UnitConverter.ConvertUnit(parameter.Value, parameter.Unit, Unit.Celsius);
        var maxForFirstRange = ConvertFromCelsius(longValueInCelsius - minimumSpan);
        var minForSecondRange = ConvertFromCelsius(longValueInCelsius + minimumSpan);

        var firstRangeMin = ConvertFromCelsius(-50);
        var secondRangeMax = ConvertFromCelsius(+250);
        var firstLimiter = new NumericLimiter(firstRangeMin, maxForFirstRange);
        var secondLimiter = new NumericLimiter(minForSecondRange, secondRangeMax);

        // With a value of 100 °C and a span of 10, the allowed bands are -50 to 90 and 110 to 250
        // °C.
        return new NumericMultiLimiter(new[] {firstLimiter, secondLimiter});
    }
}
