/*
 * Converts unsigned integers to and from hexadecimal text ending in "h". Formatting uses the bit
 * length through ToHexString and shows "00h" for null. Parsing strips hex markers and reads up to
 * 64 bits whatever the bit length, so "1FFh" parses even at 8 bits.
 */
using System.Globalization;

using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class UIntegerHexDisplayFormatHandler(int bitLength) : IDisplayFormatHandler<ulong?>
{
    private readonly int _bitLength = bitLength;

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Hex;

    public string? FormatForDisplay(ulong? value, int? maxLength = null)
    {
        if (value == null)
        {
            return "00h";
        }

        return DisplayFormatHelpers.ToHexString(value, _bitLength) + "h";
    }

    public ulong? ParseFromDisplay(string? value)
    {
        var parse = DisplayFormatHelpers.RemoveHexSpecifiers(value);

        // Text that is empty, holds non-hex characters or exceeds 64 bits fails TryParse and gives
        // null.
        if (ulong.TryParse(parse, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong val))
        {
            return val;
        }

        return null;
    }
}
