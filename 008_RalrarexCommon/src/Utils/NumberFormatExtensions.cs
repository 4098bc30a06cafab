using System;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Writes numbers in a <see cref="NumberFormat"/> or in a .NET custom numeric format string, and
    /// tells the smallest change a format shows.
    /// </summary>
    public static class NumberFormatExtensions
    {
        public static string ToNumberString(this double value, NumberFormat numberFormat, int maxLength = int.MaxValue)
        {
            return CultureUtils.ToNumberString(value, FormatStringOf(numberFormat), maxLength);
        }

        /// <summary>
        /// An empty string for no value.
        /// </summary>
        public static string ToNumberString(this double? value, NumberFormat numberFormat)
        {
            return value.HasValue ? value.Value.ToNumberString(numberFormat) : string.Empty;
        }

        public static string ToNumberString(this double value, string format = null, int maxLength = int.MaxValue)
        {
            return CultureUtils.ToNumberString(value, format, maxLength);
        }

        /// <summary>
        /// The value is read as a double.
        /// </summary>
        public static string ToNumberString(this object value, string format, int maxLength = int.MaxValue)
        {
            return CultureUtils.ToNumberString(Convert.ToDouble(value), format, maxLength);
        }

        /// <summary>
        /// The smallest change of the value that the format shows: one unit of its last decimal,
        /// taken at the value's power of ten for a scientific format and at its SI prefix for a
        /// format with SI prefixes. A format without a format string shows fifteen significant
        /// digits.
        /// </summary>
        public static double GetSmallestDisplayableValueChange(this NumberFormat numberFormat, double value)
        {
            var format = FormatStringOf(numberFormat);
            var exponent = value == 0 || double.IsNaN(value) || double.IsInfinity(value)
                ? 0
                : (int)Math.Floor(Math.Log10(Math.Abs(value)));
            if (string.IsNullOrEmpty(format))
            {
                return Math.Pow(10, exponent - 14);
            }

            var mantissa = format.Split('E')[0].TrimEnd(CultureUtils.SiPrefixFormatSuffix);
            var separator = mantissa.IndexOf('.');
            var decimals = separator < 0 ? 0 : mantissa.Skip(separator + 1).Count(c => c == '0' || c == '#');
            if (format.Contains('E'))
            {
                return Math.Pow(10, exponent - decimals);
            }

            if (format.EndsWith(CultureUtils.SiPrefixFormatSuffix))
            {
                return Math.Pow(10, (int)Math.Floor(exponent / 3d) * 3 - decimals);
            }

            return Math.Pow(10, -decimals);
        }

        /// <summary>
        /// The format string of a member, or null for the members that carry none (Default and the
        /// others without a Description).
        /// </summary>
        private static string FormatStringOf(NumberFormat numberFormat)
        {
            var description = EnumUtils.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>(numberFormat)?.Description;
            return string.IsNullOrEmpty(description) ? null : description;
        }
    }
}
