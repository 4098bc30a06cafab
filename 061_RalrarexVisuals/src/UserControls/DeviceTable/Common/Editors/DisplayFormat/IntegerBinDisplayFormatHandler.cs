/*
 * Converts signed integers to and from binary text ending in "b", at a bit length fixed at
 * construction. Formatting delegates to DisplayFormatHelpers.ToBinaryString. Parsing removes
 * spaces and an optional suffix, then reads the digits with Convert at the narrowest of 8, 16, 32
 * or 64 bits that holds the bit length.
 */
using System;

using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class IntegerBinDisplayFormatHandler(int bitLength) : IDisplayFormatHandler<long?>
{
    private readonly int _bitLength = bitLength;

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Bin;

    public string? FormatForDisplay(long? value, int? maxLength = null)
    {
        return DisplayFormatHelpers.ToBinaryString(value, _bitLength) + "b";
    }

    public long? ParseFromDisplay(string? value)
    {
        if (value == null)
        {
            return null;
        }

        var parseString = value.ToUpperInvariant();
        parseString = parseString.Replace(" ", string.Empty);

        if (parseString.EndsWith('B'))
        {
            // For example, "1010 b" becomes "1010".
            parseString = parseString[..^1];
        }

        try
        {
            if (_bitLength <= 8)
            {
                // Convert reads base-2 text as two's complement of the target width, so "11111111"
                // at 8 bits gives -1. Too many digits or non-binary characters throw, and the
                // catch turns that into null.
                return Convert.ToSByte(parseString, 2);
            }

            if (_bitLength <= 16)
            {
                return Convert.ToInt16(parseString, 2);
            }

            if (_bitLength <= 32)
            {
                return Convert.ToInt32(parseString, 2);
            }

            return Convert.ToInt64(parseString, 2);
        }
        catch
        {
            // ignore
        }

        return null;
    }
}
