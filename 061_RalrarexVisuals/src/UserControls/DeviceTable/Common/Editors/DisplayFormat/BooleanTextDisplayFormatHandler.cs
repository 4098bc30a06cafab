/*
 * Converts nullable booleans to and from the words false and true, reported as the Text display
 * format. Null becomes an empty string, and text that does not parse becomes null.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class BooleanTextDisplayFormatHandler : IDisplayFormatHandler<bool?>
{
    public DisplayFormatType DisplayFormatType => DisplayFormatType.Text;

    public string FormatForDisplay(bool? value, int? maxLength = null)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (value == false)
        {
            return "false";
        }

        return "true";
    }

    public bool? ParseFromDisplay(string value)
    {
        // bool.TryParse ignores case and surrounding whitespace, so "TRUE" and " false " are both
        // accepted. A null string fails and yields null.
        if (bool.TryParse(value, out var result))
        {
            return result;
        }

        return null;
    }
}
