/*
 * Formats an unsigned integer as its culture-formatted decimal text followed by its hex form. For
 * example, 4096 with a bit length of 32 gives "1000" and is shown as "4096 (0x1000)".
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class DecHexCombinedUIntegerDisplayFormatHandler : IDisplayFormatHandler<ulong?>
{
    private readonly int _bitLength;

    public DecHexCombinedUIntegerDisplayFormatHandler(int bitLength)
    {
        _bitLength = bitLength;
    }

    public DisplayFormatType DisplayFormatType => DisplayFormatType.CombinedDecHex;

    public string FormatForDisplay(ulong? value, int? maxLength = null)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var decValue = CultureUtils.ToNumberString(value, NumberFormat.Integer, maxLength ?? int.MaxValue);
        // The padding depends on how many hex digits the value needs, not on _bitLength. A 32-bit
        // value of 255 therefore shows as 0xFF.
        var hexValue = value.ToHexString(_bitLength);
        return decValue + " (0x" + hexValue + ")";
    }

    public ulong? ParseFromDisplay(string value)
    {
        return null;
    }
}
