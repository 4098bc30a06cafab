/*
 * Builds a RangeInfo from a sensor variable, preferring the range declared on its item. String
 * variables without a declared range get their range from encoding metadata and bit length
 * instead. Everything else becomes UnknownRangeInfo.
 */
using System;
using System.Text;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public static class RangeInfoHelper
{
    public static RangeInfo GetRangeInfo(ISensorVariable variable, IDisplayFormatHandler displayFormatHandler,
        IUnit unit = null)
    {
        if (variable.Item.Range != null)
        {
            return RangeInfo.Create(variable.Item.Range, displayFormatHandler, unit);
        }

        if (variable is ISensorVariable<string>)
        {
            return GetStringRangeInfo(variable);
        }

        return new UnknownRangeInfo();
    }

    private static RangeInfo GetStringRangeInfo(ISensorVariable variable)
    {
        // A string without encoding metadata has no range to show.
        var encoding = variable.Item.GetValue<StringEncodingMetaData, Encoding>();
        if (encoding == null)
        {
            return new UnknownRangeInfo();
        }

        // Integer division rounds down to whole bytes: 80 bits gives 10, and 84 bits also gives
        // 10.
        var length = variable.Item.BitLength / 8;

        var encodingEnum = StringItem.EncodingEnum.NotSpecified;

        // Only UTF-8, ASCII and Windows-1252 are mapped. Windows-1252 is matched by web name
        // without regard to case, and any other encoding stays NotSpecified.
        if (Equals(encoding, Encoding.UTF8)) encodingEnum = StringItem.EncodingEnum.UTF8;
        else if (Equals(encoding, Encoding.ASCII)) encodingEnum = StringItem.EncodingEnum.ASCII;
        else if (encoding.WebName.Equals("Windows-1252", StringComparison.InvariantCultureIgnoreCase)) encodingEnum = StringItem.EncodingEnum.Windows1252;

        return new StringRangeInfo(length, encodingEnum);
    }
}
