using System;
using System.Globalization;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Numbers written for the user, in the culture the program started with.
    /// </summary>
    public static class CultureUtils
    {
        /// <summary>
        /// A format string ending in this letter writes the number with an SI prefix (k, M, m, µ,
        /// ...), e.g. "0.##S" writes 1500 as "1.5k".
        /// </summary>
        public const char SiPrefixFormatSuffix = 'S';

        private const string SiPrefixes = "yzafpnµm kMGTPEZY";

        /// <summary>
        /// The culture of the user when the program started, kept before the program changes the
        /// thread cultures.
        /// </summary>
        public static CultureInfo OriginalCurrentCulture { get; } = CultureInfo.CurrentCulture;

        /// <summary>
        /// Writes the value in the custom numeric format (general format when there is none). A
        /// text longer than maxLength is written in scientific notation instead.
        /// </summary>
        public static string ToNumberString(double value, string format = null, int maxLength = int.MaxValue)
        {
            var text = string.IsNullOrEmpty(format) || double.IsNaN(value) || double.IsInfinity(value)
                ? value.ToString(OriginalCurrentCulture)
                : format.EndsWith(SiPrefixFormatSuffix)
                    ? ToSiPrefixString(value, format.TrimEnd(SiPrefixFormatSuffix))
                    : value.ToString(format, OriginalCurrentCulture);
            return text.Length > maxLength ? value.ToString("0.###E0", OriginalCurrentCulture) : text;
        }

        /// <summary>
        /// Reads a number written in the culture the program started with.
        /// </summary>
        public static bool TryParseNumber(string input, out double value)
        {
            return double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, OriginalCurrentCulture, out value);
        }

        /// <summary>
        /// Reads a number of the given type (an integral type, float, double or decimal) written in
        /// the culture the program started with; false when the text is no number, has a fraction
        /// for an integral type or is out of the type's range.
        /// </summary>
        public static bool TryParseNumber<T>(string input, out T value)
        {
            value = default;
            if (!decimal.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, OriginalCurrentCulture, out var number))
            {
                if (!double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, OriginalCurrentCulture, out var large)
                    || typeof(T) != typeof(double) && typeof(T) != typeof(float))
                {
                    return false;
                }

                value = (T)Convert.ChangeType(large, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }

            var integral = typeof(T) != typeof(double) && typeof(T) != typeof(float) && typeof(T) != typeof(decimal);
            if (integral && decimal.Truncate(number) != number)
            {
                return false;
            }

            try
            {
                value = (T)Convert.ChangeType(number, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private static string ToSiPrefixString(double value, string format)
        {
            var power = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            power = Math.Max(-8, Math.Min(8, power));
            var prefix = SiPrefixes[power + 8].ToString().Trim();
            return (value / Math.Pow(1000, power)).ToString(format, OriginalCurrentCulture) + prefix;
        }
    }
}
