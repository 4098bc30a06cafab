/*
 * Converts between a double and hexadecimal text for a property grid or binding, going through
 * long in both directions, so any fraction is dropped.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Ralrarex.Visuals.Utils;

/// <summary>
/// Shows a double property as hexadecimal text (with a 0x prefix) and reads such text back, with
/// or without the prefix.
/// </summary>
public class DoubleHexConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string text)
        {
            // The prefix check ignores case, so "0X1f" and "1f" both leave "1f" to parse.
            var digits = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? text.Substring(2) : text;
            // The digits are read as a 64-bit two's complement value: "FF" gives 255.0, and
            // sixteen F digits give -1.0.
            return long.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var number)
                ? (double)number
                : throw new FormatException($"'{text}' is no hexadecimal number.");
        }

        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        // The cast to long truncates the number, so 31.7 is shown as "0x1F". A value of -1 is
        // shown with sixteen F digits, which reads back as -1.
        return destinationType == typeof(string) && value is double number
            ? $"0x{(long)number:X}"
            : base.ConvertTo(context, culture, value, destinationType);
    }
}
