/*
 * Converts between signed or unsigned 64-bit integers and hexadecimal text. Output is formatted as
 * 0x followed by at least two uppercase digits, and input is parsed with or without a 0x prefix or
 * h suffix. Formatting always goes through Convert.ToInt64, and a failed conversion returns false
 * with an empty string. Setting a number format is not supported.
 */
using System;
using System.Globalization;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class HexInputConverter : IIntegerInputConverter
{
    public bool TryStringToValue(string valueAsString, out long value)
    {
        value = 0;

        var trimmed = TrimHexPrefixAndSuffix(valueAsString);

        // Hex parsing into long reads the digits as two's complement, so FFFFFFFFFFFFFFFF gives
        // -1.
        if (string.IsNullOrEmpty(trimmed) || !long.TryParse(trimmed, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var longValue))
        {
            return false;
        }

        value = Convert.ToInt64(longValue);
        return true;
    }

    public bool TryStringToValue(string valueAsString, out ulong value)
    {
        value = 0;

        var trimmed = TrimHexPrefixAndSuffix(valueAsString);

        if (string.IsNullOrEmpty(trimmed) || !ulong.TryParse(trimmed, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var uLongValue))
        {
            return false;
        }

        value = Convert.ToUInt64(uLongValue);
        return true;
    }

    public bool TryValueToString(long value, out string valueAsString)
    {
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(ulong value, out string valueAsString)
    {
        // A ulong above long.MaxValue overflows Convert.ToInt64, so this call returns false.
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(object value, out string valueAsString)
    {
        try
        {
            var longValue = Convert.ToInt64(value);
            // For example, 10 formats as 0x0A, 255 as 0xFF and -1 as 0xFFFFFFFFFFFFFFFF.
            valueAsString = $"0x" + $"{longValue:X}".PadLeft(2, '0');
        }
        catch
        {
            valueAsString = string.Empty;
            return false;
        }

        return true;
    }

    /// <summary>
    /// For example, 0xff and 00FF compare equal. If either side fails to parse, the result is
    /// false.
    /// </summary>
    public bool ValuesAreEqual(string valueAsString1, string valueAsString2)
    {
        return TryStringToValue(valueAsString1, out long longValue1)
            && TryStringToValue(valueAsString2, out long longValue2)
            && longValue1.Equals(longValue2);
    }

    public void SetNumberFormat(NumberFormat numberFormat)
    {
        throw new NotSupportedException("Setting number format ist not supported");
    }

    private static string TrimHexPrefixAndSuffix(string s)
    {
        return s.TrimStart("0x", StringComparison.InvariantCultureIgnoreCase).TrimEnd("h", StringComparison.InvariantCultureIgnoreCase);
    }
}
