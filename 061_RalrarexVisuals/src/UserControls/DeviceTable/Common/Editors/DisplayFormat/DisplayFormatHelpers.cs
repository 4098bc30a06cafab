/*
 * Extension helpers that turn numbers into padded hex or grouped binary text and strip hex
 * prefixes and suffixes. Each value is first truncated to the integer width chosen from a bit
 * length, so negative numbers print as two's complement of that width. The result is then padded
 * to a standard width: 2, 4, 8 or 16 hex digits, or 8, 16, 32 or 64 bits with a space after every
 * four bits.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public static class DisplayFormatHelpers
{
    /// <summary>
    /// Upper-cases the whole string, then removes at most one leading 0X and one trailing H. For
    /// example, "0x1fh" becomes "0X1FH", then "1FH", then "1F".
    /// </summary>
    public static string RemoveHexSpecifiers(this string hexString)
    {
        var value = hexString.ToUpperInvariant();
        if (value.StartsWith("0X"))
        {
            value = value.Remove(0, 2);
        }
        if (value.EndsWith("H"))
        {
            value = value[..^1];
        }

        return value;
    }

    public static string ToHexString(this long? value, int bitLength)
    {
        // Null gives "0000" whatever the bit length.
        return value?.ToHexString(bitLength) ?? "0000";
    }

    public static string ToHexString(this long value, int bitLength)
    {
        return PadHexString(ConvertLongToHexString(value, bitLength));
    }

    public static string ToHexString(this int value, int bitLength)
    {
        return ((long)value).ToHexString(bitLength);
    }

    public static string ToHexString(this short value, int bitLength)
    {
        return ((long)value).ToHexString(bitLength);
    }

    public static string ToHexString(this ulong? value, int bitLength)
    {
        // As with the signed overload, null gives "0000".
        return value.HasValue ? value.Value.ToHexString(bitLength) : "0000";
    }

    public static string ToHexString(this ulong value, int bitLength)
    {
        return PadHexString(ConvertULongToHexString(value, bitLength));
    }

    public static string ToHexString(this uint value, int bitLength)
    {
        return ((ulong)value).ToHexString(bitLength);
    }

    public static string ToHexString(this ushort value, int bitLength)
    {
        return ((ulong)value).ToHexString(bitLength);
    }

    /// <summary>
    /// A null value gives "0000 0000". Otherwise the bits are padded to a standard width and
    /// grouped in fours.
    /// </summary>
    public static string ToBinaryString(this long? value, int bitLength)
    {
        if (value is null)
        {
            return "0000 0000";
        }

        var result = ConvertLongToBitString(value.Value, bitLength);
        // The padding width is the smaller of the type width and the digit count, so small values
        // in wide types still show as 8 bits. For example, 5 with a bit length of 16 gives "101",
        // which is padded to "00000101".
        var displayBitLength = CalculateDisplayBitLength(bitLength, result.Length);

        if (displayBitLength <= 8)
        {
            result = result.PadLeft(8, '0');
        }
        else if (displayBitLength <= 16)
        {
            result = result.PadLeft(16, '0');
        }
        else if (displayBitLength <= 32)
        {
            result = result.PadLeft(32, '0');
        }
        else if (displayBitLength <= 64)
        {
            result = result.PadLeft(64, '0');
        }

        // A space is inserted at i, then i moves on by 5 to skip that space and the next group of
        // four. For "00000101", a space goes in at 4 and then at 9, which is the end of the
        // string. TrimEnd then drops the trailing space, leaving "0000 0101".
        for (var i = 4; i <= result.Length; result = result.Insert(i, " "), i++, i += 4) { }

        return result.TrimEnd();
    }

    /// <summary>
    /// Pads to the next width among 2, 4, 8 and 16 digits and upper-cases the result. For example,
    /// "abc" becomes "0ABC".
    /// </summary>
    private static string PadHexString(string hex)
    {
        var length = hex.Length;
        if (length <= 2)
        {
            hex = hex.PadLeft(2, '0');
        }
        else if (length <= 4)
        {
            hex = hex.PadLeft(4, '0');
        }
        else if (length <= 8)
        {
            hex = hex.PadLeft(8, '0');
        }
        else
        {
            hex = hex.PadLeft(16, '0');
        }

        return hex.ToUpperInvariant();
    }

    private static int CalculateDisplayBitLength(int typeBitLength, int valueBitLength)
    {
        return Math.Min(typeBitLength, valueBitLength);
    }

    /// <summary>
    /// Casting to byte, short or int cuts the value to that width, so -1 at 8 bits prints as
    /// "11111111" rather than 64 ones.
    /// </summary>
    private static string ConvertLongToBitString(long value, int typeBitLength)
    {
        if (typeBitLength <= 8)
        {
            return Convert.ToString((byte)value, 2);
        }

        if (typeBitLength <= 16)
        {
            return Convert.ToString((short)value, 2);
        }

        if (typeBitLength <= 32)
        {
            return Convert.ToString((int)value, 2);
        }

        return Convert.ToString(value, 2);
    }

    /// <summary>
    /// The same truncation applies for hex. For example, -2 with a bit length of 8 becomes byte
    /// 254, giving "fe", which pads to "FE".
    /// </summary>
    private static string ConvertLongToHexString(long value, int typeBitLength)
    {
        if (typeBitLength <= 8)
        {
            return Convert.ToString((byte)value, 16);
        }

        if (typeBitLength <= 16)
        {
            return Convert.ToString((short)value, 16);
        }

        if (typeBitLength <= 32)
        {
            return Convert.ToString((int)value, 16);
        }

        return Convert.ToString(value, 16);
    }

    private static string ConvertULongToHexString(ulong value, int typeBitLength)
    {
        if (typeBitLength <= 8)
        {
            return Convert.ToString((byte)value, 16);
        }

        if (typeBitLength <= 16)
        {
            return Convert.ToString((ushort)value, 16);
        }

        if (typeBitLength <= 32)
        {
            return Convert.ToString((uint)value, 16);
        }

        // Casting to long keeps the bit pattern, and Convert.ToString with a radix prints negative
        // longs in two's complement. So ulong.MaxValue gives sixteen f digits.
        return Convert.ToString((long)value, 16);
    }
}
