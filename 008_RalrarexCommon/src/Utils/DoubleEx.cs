using System;
using System.Globalization;

namespace Ralrarex.Common.Utils
{
    public static class DoubleEx
    {
        private const double OneThousandth = 0.001;

        /// <summary>
        /// True when both values differ by less than 0.001.
        /// </summary>
        /// <summary>
        /// The same comparison for a float value (a float parameter's value).
        /// </summary>
        public static bool EqualsToOneThousandth(this float value, double other) => ((double)value).EqualsToOneThousandth(other);

        public static bool EqualsToOneThousandth(this double value, double other)
        {
            return Math.Abs(value - other) < OneThousandth;
        }

        /// <summary>
        /// True when the values differ by more than 1e-6.
        /// </summary>
        public static bool NotEqual(this double value, double other)
        {
            return Math.Abs(value - other) > 1e-6;
        }

        /// <summary>
        /// True when the values differ by at most 1e-6 (see NotEqual).
        /// </summary>
        public static bool Equal(this double value, double other)
        {
            return !value.NotEqual(other);
        }

        /// <summary>
        /// False for NaN and infinity.
        /// </summary>
        public static bool IsNumber(double value)
        {
            return double.IsFinite(value);
        }

        /// <summary>
        /// The power of ten of the leading digit: 347 gives 2, 0.01 gives -2; 0 gives 0.
        /// </summary>
        public static int GetOrderOfMagnitude(this double value)
        {
            return value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)));
        }

        /// <summary>
        /// Rounds away the noise of binary fractions (0.1 * 3 gives 0.3); NaN and infinity pass
        /// unchanged.
        /// </summary>
        public static double RoundRobust(this double value, int decimals = 10)
        {
            return double.IsNaN(value) || double.IsInfinity(value)
                ? value
                : Math.Round(value, Math.Min(decimals, 15), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The double the float's shortest decimal text stands for: 0.1f gives 0.1, not
        /// 0.100000001490116.
        /// </summary>
        public static double PreciseConvertToDouble(this float value)
        {
            return double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the value is below the other by more than the tolerance.
        /// </summary>
        public static bool IsLowerThan(this double value, double other, double tolerance)
        {
            return value < other - tolerance;
        }

        /// <summary>
        /// True when the value is above the other by more than the tolerance.
        /// </summary>
        public static bool IsGreaterThan(this double value, double other, double tolerance)
        {
            return value > other + tolerance;
        }
    }
}
