/*
 * Clamps values written to a parameter between Min and Max. Those bounds are stored in scaled
 * units and converted to raw units with the caller's factor and offset on each call. A negative
 * factor swaps which bound becomes the raw minimum. The long overload saturates at the long range
 * instead of failing on overflow.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc
{
    /// <inheritdoc cref="INumericLimiter" />
    public class NumericLimiter : INumericLimiter
    {
        public NumericLimiter()
        {
            // 0..0 is the not-set marker that ValuesHaveBeenSet checks.
            Min = 0f;
            Max = 0f;
        }

        public NumericLimiter(double minValue, double maxValue)
        {
            Min = minValue;
            Max = maxValue;
        }

        /// <inheritdoc />
        public double Min { get; set; }

        /// <inheritdoc />
        public double Max { get; set; }

        /// <inheritdoc />
        public bool ValuesHaveBeenSet => !Min.EqualsToOneThousandth(0) || !Max.EqualsToOneThousandth(0);

        /// <inheritdoc />
        public bool Limit(float unlimitedValue, double factor, double offset, out float limitedValue)
        {
            var doubleValue = unlimitedValue.PreciseConvertToDouble();

            // Example: Min 0, Max 100, factor -2, offset 0 gives raw bounds (100 - 0) / -2 = -50
            // and (0 - 0) / -2 = 0.
            var unscaledMin = UnscaleValue(factor < 0 ? Max : Min, offset, factor);
            var unscaledMax = UnscaleValue(factor < 0 ? Min : Max, offset, factor);

            if (doubleValue < unscaledMin)
            {
                // Returns false when the raw bound does not fit in a float.
                return unscaledMin.TryConvertToSingle(out limitedValue);
            }

            if (doubleValue > unscaledMax)
            {
                return unscaledMax.TryConvertToSingle(out limitedValue);
            }

            limitedValue = unlimitedValue;
            return true;
        }

        /// <inheritdoc />
        public bool Limit(long unlimitedValue, double factor, double offset, out long limitedValue)
        {
            var unscaledMin = UnscaleValue(factor < 0 ? Max : Min, offset, factor);
            var unscaledMax = UnscaleValue(factor < 0 ? Min : Max, offset, factor);
            var limitedValueAsDouble = GetLimitedValueAsDouble(unlimitedValue, unscaledMin, unscaledMax);

            // Bounds that unscale beyond the long range, such as the full-range fallback, clamp to
            // long.MinValue or long.MaxValue rather than failing.
            return TryConvertToInt64WithLimitingOnMaxima(limitedValueAsDouble, out limitedValue);
        }

        public static bool TryConvertToInt64WithLimitingOnMaxima(double value, out long convertedValue)
        {
            // Saturates at both extremes; only values in between go through the ordinary
            // conversion, whose result decides the return.
            if (value <= long.MinValue)
            {
                convertedValue = long.MinValue;
                return true;
            }
            if (value >= long.MaxValue)
            {
                convertedValue = long.MaxValue;
                return true;
            }
            return value.TryConvertToInt64(out convertedValue);
        }

        private static double GetLimitedValueAsDouble(long unlimitedValue, double unscaledMin, double unscaledMax)
        {
            if (unlimitedValue < unscaledMin)
            {
                return unscaledMin;
            }

            if (unlimitedValue > unscaledMax)
            {
                return unscaledMax;
            }

            return unlimitedValue;
        }

        private static double UnscaleValue(double value, double offset, double factor)
        {
            return ((value - offset) / factor).RoundRobust();
        }
    }
}
