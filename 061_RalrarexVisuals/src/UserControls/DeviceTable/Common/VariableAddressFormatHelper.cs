/*
 * Turns a variable's address metadata into display text, with a format string picked per protocol
 * type. One address entry is formatted on its own. Several entries show as the word Composite,
 * unless tooltip text is requested; then each entry gets its own line, prefixed with its position.
 */
using System.Text;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public static class VariableAddressFormatHelper
{
    public static string GetDisplayAddress(VariableAddressInfo variableAddressInfo, bool toolTip = false)
    {
        var items = variableAddressInfo.Items;
        var combined = variableAddressInfo.Items?.Count > 1;
        // Only J1939 uses withSubIndex, which is true for a single entry holding more than one
        // value, to choose a two-part format.
        var withSubIndex = variableAddressInfo.Items?.Count == 1 && variableAddressInfo.Items[0].Length > 1;
        var format = GetFormat(variableAddressInfo.FlexProtocolType, combined, withSubIndex);

        if (items == null)
        {
            return string.Empty;
        }

        if (items.Count == 1)
        {
            return string.Format(format, items[0]);
        }

        if (items.Count > 1)
        {
            if (combined && !toolTip)
            {
                return "Composite";
            }

            var sb = new StringBuilder();

            // Each line's arguments are the entry's position followed by its values, e.g. for
            // Rs485 the entry at position 0 holding 10 gives "Index: 0; Address: 0Ah"; lines are
            // separated by line breaks, with none after the last.
            for (var i = 0; i < items.Count; i++)
            {
                var itemCount = items[i].Length + 1;
                var values = new object[itemCount];
                values[0] = i;
                System.Array.Copy(items[i], 0, values, 1, itemCount - 1);

                if (i < items.Count - 1)
                {
                    sb.AppendLine(string.Format(format, values));
                }
                else
                {
                    sb.AppendFormat(format, values);
                }
            }

            return sb.ToString();
        }

        // Only an empty, non-null list reaches here, so it gives null, while a null list gives an
        // empty string.
        return null;
    }

    /// <summary>
    /// A protocol type not listed keeps the empty format, so formatting then produces an empty
    /// string.
    /// </summary>
    private static string GetFormat(FlexProtocolType flexProtocolType, bool combined, bool withSubIndex)
    {
        var format = string.Empty;
        switch (flexProtocolType)
        {
            case FlexProtocolType.Rs232:
            case FlexProtocolType.Rs232Legacy:
            case FlexProtocolType.Rs485:
                // A single Rs232 or Rs485 address 0x1A shows as "001Ah".
                format = combined ? "Index: {0}; Address: {1:X2}h" : "{0:X4}h";
                break;
            case FlexProtocolType.CanOpen:
                format = "{0:X4}";
                break;
            case FlexProtocolType.J1939:
                if (withSubIndex)
                {
                    format = "{0}/{1}";
                }
                else
                {
                    format = combined ? "Index: {0}; Function Code: {1}/{2}" : "{0}";
                }

                break;
        }

        return format;
    }
}
