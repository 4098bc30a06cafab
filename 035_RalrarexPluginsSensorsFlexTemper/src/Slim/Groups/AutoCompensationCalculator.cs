/*
 * Converts a raw A/D reading into a resistance value, using a resolution, a table offset and a
 * fixed subtraction supplied once at construction.
 */
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups
{
    public class AutoCompensationCalculator
    {
        private readonly int _rackCalculationSubtractionValue;

        private readonly double _resolution;
        private readonly double _tableOffset;

        public AutoCompensationCalculator(
            double resolution,
            double tableOffset,
            int rackCalculationSubtractionValue)
        {
            _resolution = resolution;
            _tableOffset = tableOffset;
            _rackCalculationSubtractionValue = rackCalculationSubtractionValue;
        }

        public double CalculateResistance(long adValue, long adMin, long adMax, long alfa, long beta)
        {
            var difference = adMax - adMin;
            // A zero A/D span gives an infinite quotient rather than a division exception.
            var quotient = difference == 0 ? double.PositiveInfinity : 1.0 / difference;
            var doubleResult = adValue * quotient * alfa + beta - _rackCalculationSubtractionValue;
            // The result is rounded to two decimals, midpoint away from zero, and negatives are
            // clamped to 0. Example with resolution 0.1, offset 2, subtraction 5: adValue 500,
            // span 0–1000, alfa 200 and beta 10 give 100+10−5=105, then 10.5+2=12.5.
            return Math.Max(0, Math.Round(doubleResult * _resolution + _tableOffset, 2, MidpointRounding.AwayFromZero));
        }
    }
}
