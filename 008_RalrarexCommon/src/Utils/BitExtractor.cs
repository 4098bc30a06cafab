using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils;

/// <summary>
/// Bit fields of little-endian byte data: bit 0 is the lowest bit of the first byte.
/// </summary>
public static class BitExtractor
{
    /// <summary>
    /// The bitLength bits from bitOffset on, as little-endian bytes starting at bit 0.
    /// </summary>
    public static byte[] Extract(byte[] data, int bitOffset, int bitLength)
    {
        var result = new byte[(bitLength + 7) / 8];
        for (var i = 0; i < bitLength; i++)
        {
            var source = bitOffset + i;
            if (source / 8 < data.Length && (data[source / 8] & (1 << (source % 8))) != 0)
            {
                result[i / 8] |= (byte)(1 << (i % 8));
            }
        }

        return result;
    }

    /// <summary>
    /// The bitCount lowest bits of the value, highest first, e.g. 5 in 4 bits gives 0,1,0,1.
    /// </summary>
    public static List<int> UlongToBitList(ulong value, int bitCount)
    {
        return Enumerable.Range(0, bitCount).Reverse().Select(i => (int)((value >> i) & 1)).ToList();
    }

    /// <summary>
    /// Replaces the bits from offset on with the inserted ones; both lists lowest bit first.
    /// </summary>
    public static List<int> Insert(List<int> bits, int offset, List<int> insert)
    {
        var result = new List<int>(bits);
        for (var i = 0; i < insert.Count; i++)
        {
            result[offset + i] = insert[i];
        }

        return result;
    }

    /// <summary>
    /// The value of a bit list, highest bit first.
    /// </summary>
    public static ulong ConvertBitsToUlong(IEnumerable<int> bits)
    {
        return bits.Aggregate(0UL, (value, bit) => (value << 1) | (uint)bit);
    }

    public static byte[] ToByteArray(this System.Collections.BitArray bits)
    {
        var bytes = new byte[(bits.Length + 7) / 8];
        bits.CopyTo(bytes, 0);
        return bytes;
    }
}
