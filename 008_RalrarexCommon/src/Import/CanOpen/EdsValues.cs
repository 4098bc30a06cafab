using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Values as description files write them (CiA 306): integers in decimal, hexadecimal ("0x") or
/// octal (a leading 0), possibly relative to the node ID ("$NODEID+0x180"), reals with a point, and
/// strings as they stand. Keys and the node ID token are not case sensitive.
/// </summary>
public static class EdsValues
{
    /// <summary>
    /// The value of the key in a section's properties, or null.
    /// </summary>
    public static string Find(this IEnumerable<KeyValuePair<string, string>> properties, string key)
    {
        return properties.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Value;
    }

    public static uint FindUInt(this IEnumerable<KeyValuePair<string, string>> properties, string key)
    {
        return TryParseInteger(properties.Find(key), out var value) ? (uint)value : 0;
    }

    public static bool FindBool(this IEnumerable<KeyValuePair<string, string>> properties, string key)
    {
        return properties.FindUInt(key) != 0;
    }

    /// <summary>
    /// A section as a description file holds it: "[name]", then one "key=value" line per property
    /// with a value.
    /// </summary>
    public static string WriteSection(string name, params (string Key, object Value)[] properties)
    {
        var text = new StringBuilder().Append('[').Append(name).AppendLine("]");
        foreach (var (key, value) in properties.Where(p => p.Value != null))
        {
            text.Append(key).Append('=').AppendLine(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        return text.AppendLine().ToString();
    }

    public static bool TryParseInteger(string text, out long value)
    {
        value = 0;
        text = text?.Trim();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        var negative = text.StartsWith("-");
        var digits = negative ? text[1..] : text;
        bool parsed;
        if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            parsed = ulong.TryParse(digits[2..], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var hex);
            value = (long)hex;
        }
        else if (digits.Length > 1 && digits[0] == '0')
        {
            parsed = true;
            foreach (var digit in digits[1..])
            {
                parsed &= digit is >= '0' and <= '7';
                value = value * 8 + (digit - '0');
            }
        }
        else
        {
            parsed = ulong.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out var number);
            value = (long)number;
        }

        value = negative ? -value : value;
        return parsed;
    }

    /// <summary>
    /// The value of the given data type; a value relative to the node ID gives its offset and the
    /// function that adds the node ID. Text that is no number of a numeric type stays text.
    /// </summary>
    public static object Parse(string text, DataType dataType, Type systemType, out IValueFunction function)
    {
        function = null;
        if (text == null)
        {
            return null;
        }

        var nodeIdAt = text.IndexOf(EdsObjectKeys.NodeId, StringComparison.OrdinalIgnoreCase);
        if (nodeIdAt >= 0)
        {
            var rest = text.Remove(nodeIdAt, EdsObjectKeys.NodeId.Length).Replace("+", string.Empty);
            TryParseInteger(rest.Length == 0 ? "0" : rest, out var offset);
            function = new NodeIdOffsetFunction(offset);
            return offset;
        }

        if (systemType == typeof(string) || systemType == typeof(byte[]) || systemType == null)
        {
            return text;
        }

        if (dataType is DataType.Real32 or DataType.Real64)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var real)
                ? Convert.ChangeType(real, systemType, CultureInfo.InvariantCulture)
                : text;
        }

        if (!TryParseInteger(text, out var integer))
        {
            return text;
        }

        return systemType == typeof(bool)
            ? integer != 0
            : systemType == typeof(ulong) ? (ulong)integer : Convert.ChangeType(integer, systemType, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The text a description file holds for the value: unsigned numbers in hexadecimal, a value
    /// with a node ID function relative to the node ID.
    /// </summary>
    public static string Format(object value, IValueFunction function = null)
    {
        if (function is NodeIdOffsetFunction nodeIdOffset)
        {
            return nodeIdOffset.Offset == 0 ? EdsObjectKeys.NodeId : $"{EdsObjectKeys.NodeId}+0x{nodeIdOffset.Offset:X}";
        }

        return value switch
        {
            null => null,
            bool flag => flag ? "1" : "0",
            byte or ushort or uint or ulong => $"0x{value:X}",
            float or double => Convert.ToString(value, CultureInfo.InvariantCulture),
            byte[] bytes => Convert.ToHexString(bytes),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
    }
}
