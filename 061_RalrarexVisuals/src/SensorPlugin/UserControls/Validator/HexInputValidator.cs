/*
 * Validates hexadecimal text input against an inclusive range. It returns an error message, or an
 * empty string when the input is accepted.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.Utils;
using static Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat.DisplayFormatHelpers;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Validator
{
    public class HexInputValidator : IInputValidator
    {
        /// <summary>
        /// The attribute routes conversion of this property from text through DoubleHexConverter.
        /// </summary>
        [TypeConverter(typeof(DoubleHexConverter))]
        public double MinValue { get; set; } = double.MinValue;

        [TypeConverter(typeof(DoubleHexConverter))]
        public double MaxValue { get; set; } = double.MaxValue;

        public string ValidateInput(string input)
        {
            // A leading 0x, in either case, is removed and the rest is parsed as hex, so 0x1F and
            // 1F both give 31.
            if (!long.TryParse(TrimHexChars(input), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return "Invalid number format";
            }

            var minValueString = ((long)MinValue).ToHexString(32);
            var maxValueString = ((long)MaxValue).ToHexString(32);

            // The parsed long is compared with the double bounds, and the bounds appear in the
            // message in hex.
            if (value < MinValue || value > MaxValue)
            {
                return string.Format("Value out of range (the number must be between 0x{0} and 0x{1})", minValueString, maxValueString);
            }

            return string.Empty;
        }

        private string TrimHexChars(string s)
        {
            if (s.IndexOf("0x", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return s.Substring(2);
            }
            return s;
        }
    }
}
