/*
 * Converts linearly in both directions between raw values spanning 10000 to 50000 and the range of
 * a NumericLimiter. For the same limiter and flag, the two methods are inverses of each other.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.PP20x.Utils
{
    public static class Pp20InterpreterFunctions
    {
        private const double MinimumMeasurementValue = 10000d;
        private const double ScalingInterval = 40000d;

        /// <summary>
        /// Interpreter for pressure: 10k - 50k -> lower limit - higher limit according to corresponding set limiter
        /// </summary>
        public static double MapValueToUiLimiterRange(NumericLimiter uiLimiter, double currentValue, bool invertLimiter = false)
        {
            // With invertLimiter the range runs from Max down to Min. For limiter 4 to 20 and raw
            // 20000, the normalized 0.25 gives 8 normally and 16 when inverted.
            double averageLimiterValue = invertLimiter ? uiLimiter.Max : uiLimiter.Min;
            double deviationLimiter = (invertLimiter ? uiLimiter.Min : uiLimiter.Max) - averageLimiterValue;

            double valueToNormalizationScale = currentValue - MinimumMeasurementValue;
            double valueNormalized = valueToNormalizationScale / ScalingInterval;

            return (deviationLimiter * valueNormalized) + averageLimiterValue;
        }

        /// <summary>
        /// Interpreter for pressure: Lower limit - higher limit -> Min uio - Max uio
        /// </summary>
        public static double MapValueFromUiLimiterRange(NumericLimiter uiLimiter, double currentValue, bool invertLimiter = false)
        {
            double averageLimiterValue = invertLimiter ? uiLimiter.Max : uiLimiter.Min;
            double limiterScalingInterval = (invertLimiter ? uiLimiter.Min : uiLimiter.Max) - averageLimiterValue;

            double valueToNormalizationScale = currentValue - averageLimiterValue;
            // When Min equals Max the divisor is zero, and double arithmetic yields infinity or
            // NaN. For limiter 4 to 20, the value 8 maps back to 20000.
            double valueNormalized = valueToNormalizationScale / limiterScalingInterval;

            return (ScalingInterval * valueNormalized) + MinimumMeasurementValue;
        }
    }
}
