/*
 * Converts unsigned integers to and from binary text ending in "b". Formatting reuses the signed
 * ToBinaryString with the bit length. Parsing removes spaces and an optional suffix and always
 * reads up to 64 bits, whatever the bit length.
 */
using System;

using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class UIntegerBinDisplayFormatHandler(int bitLength) : IDisplayFormatHandler<ulong?>
{
    private readonly int _bitLength = bitLength;

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Bin;

    public string? FormatForDisplay(ulong? value, int? maxLength = null)
    {
        // The cast keeps the bit pattern, so values above long.MaxValue reach the helper as
        // negative longs.
        return DisplayFormatHelpers.ToBinaryString((long?)value, _bitLength) + "b";
    }

    public ulong? ParseFromDisplay(string? value)
    {
        if (value == null)
        {
            return null;
        }

        var parseString = value.ToUpperInvariant();
        parseString = parseString.Replace(" ", string.Empty);

        if (parseString.EndsWith('B'))
        {
            parseString = parseString[..^1];
        }

        try
        {
            // Invalid digits or more than 64 bits throw inside Convert, and the result becomes
            // null.
            return Convert.ToUInt64(parseString, 2);
        }
        catch
        {
            // ignore
        }

        return null;
    }
}
