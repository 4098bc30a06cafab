/*
 * Converts nullable booleans to and from the digits 0 and 1. Null becomes an empty string. Parsing
 * trims the text first, and any text other than exactly 0 or 1 becomes null.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class BooleanNumberDisplayFormatHandler : IDisplayFormatHandler<bool?>
{
    public DisplayFormatType DisplayFormatType => DisplayFormatType.BooleanNumber;

    public string FormatForDisplay(bool? value, int? maxLength = null)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (value == false)
        {
            return "0";
        }

        return "1";
    }

    public bool? ParseFromDisplay(string value)
    {
        // Because of the trim, " 1 " parses as true. The value must not be null, because Trim is
        // called on it directly.
        value = value.Trim();
        if (value.Equals("0"))
        {
            return false;
        }

        if (value.Equals("1"))
        {
            return true;
        }

        return null;
    }
}
