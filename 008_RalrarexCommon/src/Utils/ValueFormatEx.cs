using System;
using System.ComponentModel;
using System.Globalization;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Values written into file names and read from the attributes and texts of the user.
    /// </summary>
    public static class ValueFormatEx
    {
        /// <summary>
        /// The value rounded to the given number of significant digits, e.g. 1234.5 to 3 digits is
        /// 1230.
        /// </summary>
        public static double RoundToSignificantDigits(this double value, int digits)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
            {
                return value;
            }

            var scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1 - digits);
            return scale == 0 || double.IsInfinity(scale) ? value : Math.Round(value / scale) * scale;
        }

        /// <summary>
        /// The moment as the start of a file name that sorts by time, e.g. "2024-05-17_14-03-09".
        /// </summary>
        public static string FormatAsFileNamePrefix(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of the DefaultValue attribute of an enum member.
        /// </summary>
        public static T GetDefaultValue<T>(this Enum value)
        {
            return (T)EnumUtils.GetCustomAttribute<DefaultValueAttribute>(value).Value;
        }

        /// <summary>
        /// Reads a number the user wrote (see <see cref="CultureUtils.TryParseNumber"/>).
        /// </summary>
        public static bool TryParseNumber<T>(this string text, out T value)
        {
            return CultureUtils.TryParseNumber(text, out value);
        }
    }
}
