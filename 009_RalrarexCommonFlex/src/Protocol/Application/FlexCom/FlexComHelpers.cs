using System;
using System.Linq;
using System.Text;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Flex.Protocol.Application.FlexCom;

/// <summary>
/// These helpers turn numbers and strings into the padded ASCII byte fields used by the command
/// protocols.
/// </summary>
public static class FlexComHelpers
{
    public static ushort CalculateFullAddress(byte addressSpace, ushort address)
    {
        // The space goes in the high byte and the address is added to it. Example: space 0x02 and
        // address 0x0010 give 0x0210. Any result above 0xFFFF wraps.
        return (ushort)((ushort)(addressSpace << 8) + address);
    }
    
    public static int NearestPowerOf2(int n)
    {
        // This works with floating-point logs and returns an exponent. Example: n = 5 gives k = 2,
        // which is not exact, so the result is 3.
        var k = (int)(Math.Log(n) / Math.Log(2));
        
        if ((int)Math.Pow(2, k) == n)
        {
            return k;
        }

        return k + 1;
    }
    
    public static byte[] ByteToAsciiDigits(byte byteValue)
    {
        return Encoding.ASCII.GetBytes(byteValue.ToString());
    }

    /// <summary>
    /// Converts a string to ASCII coded byte array.
    /// </summary>
    /// <param name="inputString">A text to convert.</param>
    /// <param name="padding">Apply left-padding to pad the bytes to this size.</param>
    /// <returns>The ASCII coded byte array.</returns>
    public static byte[] StringToAsciiBytes(string inputString, int? padding = default)
    {
        // Each char is cast straight to a byte, so characters above 0xFF lose their high bits.
        return padding.HasValue
            ? PadLeft(inputString.Select(character => (byte)character).ToArray(), padding.Value)
            : inputString.Select(character => (byte)character).ToArray();
    }

    public static byte[] PadLeft(byte[]? input, int size)
    {
        // The padding byte is the ASCII digit '0'.
        return PadLeftWith(input, size, 0x30);
    }

    public static byte[] PadRight(byte[] asciiBytes, int itemBitLength)
    {
        // empty array will be pad left and joined after bytes with PadRight
        return asciiBytes.Concat(PadLeft(Array.Empty<byte>(), itemBitLength - asciiBytes.Length)).ToArray();
    }
    
    public static byte[] PadLeftWith(byte[]? input, int size, byte padding)
    {
        // Input longer than size is returned unchanged and never truncated. A null input gives
        // size bytes of padding.
        if (input != null && size < input.Length)
        {
            return input;
        }

        var paddedBytes = new byte[size];
    
        for (var i = 0; i < size; i++)
        {
            paddedBytes[i] = padding;
        }

        if (input != null)
        {
            // The input is right-aligned. Example: "7" with size 3 gives "007".
            Buffer.BlockCopy(input, 0, paddedBytes, size - input.Length, input.Length);
        }

        return paddedBytes;
    }
}
