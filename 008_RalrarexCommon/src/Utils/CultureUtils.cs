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
        /// The custom numeric format of a number with the given decimals, e.g. "0.00" for 2.
        /// </summary>
        public static string GetNumberFormat(int decimals)
        {
            return decimals > 0 ? "0." + new string('0', decimals) : "0";
        }

        /// <summary>
        /// Writes the value in the custom numeric format (general format when there is none). A
        /// text longer than maxLength is written in scientific notation instead.
        /// </summary>
        /// <remarks>A null format or decimals count gives the same text through either overload; a
        /// call with null picks this one.</remarks>
        [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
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
        /// Writes the value in the number format's custom numeric format.
        /// </summary>
        public static string ToNumberString(double value, NumberFormat numberFormat, int maxLength = int.MaxValue)
        {
            return value.ToNumberString(numberFormat, maxLength);
        }

        /// <summary>
        /// A count, written as ToNumberString writes numbers.
        /// </summary>
        public static string ToNumberString(this int value)
        {
            return ToNumberString((double)value);
        }

        /// <summary>
        /// A time span to the microsecond (hours:minutes:seconds.microseconds), as the traces show
        /// their frames' times, e.g. "00:00:03.000250".
        /// </summary>
        public static string ToPreciseTimeString(this TimeSpan value)
        {
            return $"{(int)value.TotalHours:00}:{value.ToString(@"mm\:ss\.ffffff", OriginalCurrentCulture)}";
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

        /// <summary>
        /// The thin space (U+2009) that may group the digits of a number written for the user; it
        /// is taken out before the text is copied or read back.
        /// </summary>
        public const string ThinSpace = "\u2009";

        /// <summary>
        /// Writes the value with the given count of decimals (general format when null); a text
        /// longer than maxLength is written in scientific notation instead.
        /// </summary>
        public static string ToNumberString(this double value, int? decimals, int maxLength = int.MaxValue)
        {
            return ToNumberString(value, decimals.HasValue ? GetNumberFormat(decimals.Value) : null, maxLength);
        }

        /// <summary>
        /// An empty string for no value.
        /// </summary>
        public static string ToNumberString(this float? value, int? decimals, int maxLength = int.MaxValue)
        {
            return value.HasValue ? ((double)value.Value).ToNumberString(decimals, maxLength) : string.Empty;
        }

        /// <summary>
        /// Integers are written with all their digits (a double would round the large ones); the
        /// decimals, when given, follow as zeros.
        /// </summary>
        public static string ToNumberString(this long? value, int? decimals, int maxLength = int.MaxValue)
        {
            return value.HasValue ? IntegerString(value.Value.ToString(OriginalCurrentCulture), value.Value, decimals, maxLength) : string.Empty;
        }

        public static string ToNumberString(this ulong? value, int? decimals, int maxLength = int.MaxValue)
        {
            return value.HasValue ? IntegerString(value.Value.ToString(OriginalCurrentCulture), value.Value, decimals, maxLength) : string.Empty;
        }

        /// <summary>
        /// A number of any type (read as a double unless it is an integer).
        /// </summary>
        public static string ToNumberString(object value, int? decimals, int maxLength = int.MaxValue)
        {
            return value switch
            {
                null => string.Empty,
                long l => ((long?)l).ToNumberString(decimals, maxLength),
                ulong u => ((ulong?)u).ToNumberString(decimals, maxLength),
                int i => ((long?)i).ToNumberString(decimals, maxLength),
                uint u => ((ulong?)u).ToNumberString(decimals, maxLength),
                _ => Convert.ToDouble(value, CultureInfo.InvariantCulture).ToNumberString(decimals, maxLength)
            };
        }

        /// <summary>
        /// A number of any type in general format.
        /// </summary>
        public static string ToNumberString(this object value)
        {
            return ToNumberString(value, (int?)null);
        }

        public static string ToNumberString(long? value, NumberFormat numberFormat, int maxLength = int.MaxValue)
        {
            return value.HasValue ? CultureUtils.ToNumberString(value.Value, FormatString(numberFormat), maxLength) : string.Empty;
        }

        public static string ToNumberString(ulong? value, NumberFormat numberFormat, int maxLength = int.MaxValue)
        {
            return value.HasValue ? CultureUtils.ToNumberString(value.Value, FormatString(numberFormat), maxLength) : string.Empty;
        }

        /// <summary>
        /// A time of day to the microsecond, as the raw data pages list their messages, e.g.
        /// "14:02:07.123456".
        /// </summary>
        public static string ToPreciseTimeString(this DateTime value)
        {
            return value.ToString("HH:mm:ss.ffffff", OriginalCurrentCulture);
        }

        private static string FormatString(NumberFormat numberFormat)
        {
            var description = EnumUtils.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>(numberFormat)?.Description;
            return string.IsNullOrEmpty(description) ? null : description;
        }

        private static string IntegerString(string digits, double value, int? decimals, int maxLength)
        {
            var text = decimals > 0 ? digits + OriginalCurrentCulture.NumberFormat.NumberDecimalSeparator + new string('0', decimals.Value) : digits;
            return text.Length > maxLength ? value.ToString("0.###E0", OriginalCurrentCulture) : text;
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
