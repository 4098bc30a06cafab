/*
 * Converts between a double and the number text that CultureUtils writes and reads, so a property
 * shows and accepts numbers in that one format.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.Utils;

/// <summary>
/// Shows a double property as the number text of <see cref="CultureUtils"/> and reads it back.
/// </summary>
public class DoubleNumberConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string text)
        {
            // Text that CultureUtils cannot read raises a FormatException, which names the
            // rejected text, rather than returning a default.
            return CultureUtils.TryParseNumber(text, out var number)
                ? number
                : throw new FormatException($"'{text}' is no number.");
        }

        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        // Only a double going to a string uses CultureUtils. Any other value or target type is
        // passed to the base converter.
        return destinationType == typeof(string) && value is double number
            ? CultureUtils.ToNumberString(number)
            : base.ConvertTo(context, culture, value, destinationType);
    }
}
