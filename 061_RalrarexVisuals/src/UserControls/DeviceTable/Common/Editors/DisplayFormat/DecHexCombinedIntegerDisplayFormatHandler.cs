/*
 * Formats a signed integer as its culture-formatted decimal text followed by its hex form. For
 * example, -1 with a bit length of 16 is truncated to a short and shown as "-1 (0xFFFF)".
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class DecHexCombinedIntegerDisplayFormatHandler : IDisplayFormatHandler<long?>
{
    private readonly int _bitLength;

    public DecHexCombinedIntegerDisplayFormatHandler(int bitLength)
    {
        _bitLength = bitLength;
    }

    public DisplayFormatType DisplayFormatType => DisplayFormatType.CombinedDecHex;

    public string FormatForDisplay(long? value, int? maxLength = null)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var decValue = CultureUtils.ToNumberString(value, NumberFormat.Integer, maxLength ?? int.MaxValue);
        // The hex digits come from DisplayFormatHelpers: the value is cut to the width chosen by
        // _bitLength, then padded to 2, 4, 8 or 16 digits.
        var hexValue = value.ToHexString(_bitLength);
        return decValue + " (0x" + hexValue + ")";
    }

    public long? ParseFromDisplay(string value)
    {
        return null;
    }
}
