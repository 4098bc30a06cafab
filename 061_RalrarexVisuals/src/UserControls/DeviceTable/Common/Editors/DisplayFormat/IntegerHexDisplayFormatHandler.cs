/*
 * Converts signed integers to and from hexadecimal text ending in "h", sized by a bit length fixed
 * at construction. Formatting goes through DisplayFormatHelpers.ToHexString. Parsing first strips
 * hex markers with RemoveHexSpecifiers, then calls TryParse with HexNumber on the integer type
 * chosen from the bit length.
 */
using System.Globalization;

using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class IntegerHexDisplayFormatHandler(int bitLength) : IDisplayFormatHandler<long?>
{
    private readonly int _bitLength = bitLength;

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Hex;

    public string? FormatForDisplay(long? value, int? maxLength = null)
    {
        if (value == null)
        {
            // A null value is shown as "00h", not as empty text the way the decimal handler shows
            // it.
            return "00h";
        }

        return DisplayFormatHelpers.ToHexString(value, _bitLength) + "h";
    }

    public long? ParseFromDisplay(string? value)
    {
        var parse = DisplayFormatHelpers.RemoveHexSpecifiers(value);

        // Only the narrowest width that holds the bit length is tried, so a value out of range for it
        // gives null, e.g. "FFh" is -1 at 8 bits.
        if (_bitLength <= 8)
        {
            // HexNumber parsing reads the digits as two's complement of the target type, so "80"
            // gives -128 at 8 bits.
            if (sbyte.TryParse(parse, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sbyte val))
            {
                return val;
            }
        }

        else if (_bitLength <= 16)
        {
            if (short.TryParse(parse, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out short val))
            {
                return val;
            }
        }

        else if (_bitLength <= 32)
        {
            if (int.TryParse(parse, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int val))
            {
                return val;
            }
        }

        else if (_bitLength <= 64)
        {
            if (long.TryParse(parse, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long val))
            {
                return val;
            }
        }

        // Bit lengths above 64 match no branch and end here, as does text that fails to parse.
        return null;
    }
}
