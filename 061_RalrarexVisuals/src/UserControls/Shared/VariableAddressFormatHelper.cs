/*
 * Turns a variable's address items into display text whose pattern depends on the protocol type
 * and on how many items there are. GetDisplayAddress first works out whether the address is
 * composite or carries a sub-index. It asks GetFormat for the matching format string and then
 * applies it once, or once per item with the item's position prepended as argument 0.
 */
using System;
using System.Text;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Visuals.UserControls.Shared;

public static class VariableAddressFormatHelper
{
    public static string GetDisplayAddress(VariableAddressInfo variableAddressInfo, bool toolTip = false)
    {
        var items = variableAddressInfo.Items;

        // A null Items list makes both comparisons null, so both flags come out false.
        bool combined = variableAddressInfo.Items?.Count > 1;
        bool withSubIndex = variableAddressInfo.Items?.Count == 1 && variableAddressInfo.Items[0].Length > 1;


        // A protocol not handled in GetFormat yields an empty format, so the result is an empty
        // string.
        string format = GetFormat(variableAddressInfo.FlexProtocolType, combined, withSubIndex);

        if (items is null) return string.Empty;
        if (items.Count == 1)
            return string.Format(format, items[0]);

        if (items.Count > 1)
        {
            // Outside a tooltip, any address with more than one item is shown only as the fixed
            // word "Composite".
            if (combined && !toolTip)
            {
                return "Composite";
            }

            var builder = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                // Example for ModBus: items {0x1A} and {0x2B} become args {0, 0x1A} and {1, 0x2B},
                // giving "Index: 0; Address: 1Ah" and "Index: 1; Address: 2Bh" on separate lines.
                object[] arg = new object[items[i].Length + 1];
                arg[0] = i;
                Array.Copy(items[i], 0, arg, 1, items[i].Length);
                // Every line except the last ends with a line break, so the text has no trailing
                // newline.
                if (i < items.Count - 1)
                {
                    builder.AppendLine(string.Format(format, arg));
                }
                else
                {
                    builder.AppendFormat(format, arg);
                }
            }

            return builder.ToString();
        }

        // Reached only for an empty, non-null list, which gives null rather than the empty string
        // returned for a null list.
        return null;
    }

    private static string GetFormat(FlexProtocolType flexProtocolType, bool combined, bool withSubIndex)
    {
        string format = string.Empty;
        switch (flexProtocolType)
        {
            case FlexProtocolType.Dfi:
            case FlexProtocolType.Dsci:
            case FlexProtocolType.ModBus:
                if (combined)
                {
                    format = "Index: {0}; Address: {1:X2}h";
                }
                else
                {
                    format = "{0:X4}h";
                }
                break;
            case FlexProtocolType.Generic:
                format = "{0:X4}";
                break;
            case FlexProtocolType.CanOpen:
                // The sub-index pattern takes priority; for example, a single item {8192, 1}
                // formats as "8192/1".
                if (withSubIndex)
                {
                    format = "{0}/{1}";
                }
                else
                {
                    if (combined)
                    {
                        format = "Index: {0}; Function Code: {1}/{2}";
                    }
                    else
                    {
                        format = "{0}";
                    }
                }
                break;

        }
        return format;
    }
}
