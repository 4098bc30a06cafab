/*
 * Range information for strings: a fixed byte length and an encoding, both set once at
 * construction.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public class StringRangeInfo : RangeInfo
{
    public StringRangeInfo(int stringItemFixedLength,
        StringItem.EncodingEnum stringItemEncoding) : base()
    {
        Length = stringItemFixedLength;
        Encoding = stringItemEncoding;
    }

    public int Length { get; }
    public StringItem.EncodingEnum Encoding { get; }

    /// <summary>
    /// Built without a handler, so no format change ever calls this.
    /// </summary>
    protected override void UpdateDisplayProperties()
    {
    }
}
