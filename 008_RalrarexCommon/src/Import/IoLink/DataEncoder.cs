using System;
using System.Text;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Static class with methods to encode IO-Link data manually
    /// </summary>
    public static class DataEncoder
    {
        /// <summary>
        /// Converts a byte array to a signed integer
        /// </summary>
        /// <param name="bytes">Array of bytes</param>
        /// <param name="bitOffset">Bit offset of the first bit of the integer to read</param>
        /// <param name="intBitLength">Length of the integer in bits</param>
        /// <returns>Integer value</returns>
        public static long BytesToSignedInteger(byte[] bytes, ushort bitOffset, ushort intBitLength)
        {
            // The device bytes are reversed before the bit read, so the offset is counted over the
            // reversed order, not over the bytes as received.
            return ByteArrayConverter.ToSignedInteger(bytes.CreateReverseArray(), intBitLength, bitOffset);
        }

        /// <summary>
        /// Converts a byte array to an unsigned integer
        /// </summary>
        /// <param name="bytes">Array of bytes</param>
        /// <param name="bitOffset">Bit offset of the first bit of the integer to read</param>
        /// <param name="intBitLength">Length of the integer in bits</param>
        /// <returns>Integer value</returns>
        public static ulong BytesToUnsignedInteger(byte[] bytes, ushort bitOffset, ushort intBitLength)
        {
            return ByteArrayConverter.ToUnsignedInteger(bytes.CreateReverseArray(), intBitLength, bitOffset);
        }

        /// <summary>
        /// Converts a byte array to a string
        /// </summary>
        /// <param name="bytes">Array of bytes</param>
        /// <param name="encoding">Encoding of the string</param>
        /// <returns>The converted string</returns>
        public static string BytesToString(byte[] bytes, StringItem.EncodingEnum encoding = StringItem.EncodingEnum.UTF8)
        {
            switch (encoding)
            {
                case StringItem.EncodingEnum.UTF8:
                    // Text ends at the first zero, so zero padding from a fixed-length field never
                    // reaches the caller.
                    return Encoding.UTF8.GetString(bytes).TrimAtZero();
                case StringItem.EncodingEnum.ASCII:
                    // ASCII decoding turns bytes above 0x7F into '?', so non-ASCII data does not
                    // survive this path.
                    return Encoding.ASCII.GetString(bytes).TrimAtZero();
                default:
                    return Encoding.UTF8.GetString(bytes).TrimAtZero();
            }
        }

        /// <summary>
        /// Converts a string to array of bytes
        /// </summary>
        /// <param name="str">The string</param>
        /// <param name="encoding">Encoding of the string</param>
        /// <param name="maxlen">The maximum length of the resulting byte array. If -1, the string's length will be used as the length of the resulting array</param>
        /// <returns>Array of bytes</returns>
        public static byte[] StringToBytes(string str, StringItem.EncodingEnum encoding, int maxlen = -1)
        {
            byte[] result;
            switch (encoding)
            {
                case StringItem.EncodingEnum.UTF8:
                    result = Encoding.UTF8.GetBytes(str);
                    break;
                case StringItem.EncodingEnum.ASCII:
                    result = Encoding.ASCII.GetBytes(str);
                    break;
                // Any unlisted encoding falls back to UTF-8, matching BytesToString.
                default:
                    result = Encoding.UTF8.GetBytes(str);
                    break;
            }
            // Without maxlen the array keeps the encoded byte count, which for UTF-8 can exceed
            // the character count, e.g. "é" encodes to 2 bytes.
            if (maxlen != -1)
            {
                // Resize pads with zero bytes or cuts the tail, so the result is exactly maxlen
                // bytes. Cutting can split a multi-byte UTF-8 character. With maxlen 4, "ab"
                // becomes 61 62 00 00.
                Array.Resize(ref result, maxlen);
            }
            return result;
        }

        /// <summary>
        /// Converts a signed integer to an array of bytes with a given bit length
        /// </summary>
        /// <param name="value">The integer value</param>
        /// <param name="bitLength">The length of the value in bits</param>
        /// <returns>Array of bytes</returns>
        public static byte[] SignedIntegerToBytes(long value, ushort bitLength)
        {
            // The reverse here mirrors the one in BytesToSignedInteger, so bytes written by this
            // method read back to the same value.
            return ByteArrayConverter.SignedIntegerToBytes(value, bitLength).CreateReverseArray();
        }

        /// <summary>
        /// Converts an unsigned integer to an array of bytes with a given bot length
        /// </summary>
        /// <param name="value">The integer value</param>
        /// <param name="bitLength">The length of the value in bits</param>
        /// <returns>Array of bytes</returns>
        public static byte[] UnsignedIntegerToBytes(ulong value, ushort bitLength)
        {
            return ByteArrayConverter.UnsignedIntegerToBytes(value, bitLength).CreateReverseArray();
        }
    }
}
