using System;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Bit fields of byte arrays. The integer methods work on little-endian arrays: bit 0 is the
    /// lowest bit of byte 0, so a big-endian IO-Link buffer is reversed first and its bit offsets
    /// count from the end. The float and byte-array readers take the buffer as received and count
    /// their offset from its end.
    /// </summary>
    public static class ByteArrayConverter
    {
        public static ulong ToUnsignedInteger(byte[] bytes, ushort bitLength, ushort bitOffset)
        {
            ulong value = 0;
            for (var i = bitLength - 1; i >= 0; i--)
            {
                var bit = bitOffset + i;
                value = (value << 1) | (((ulong)bytes[bit / 8] >> (bit % 8)) & 1);
            }

            return value;
        }

        /// <summary>
        /// The highest bit of the field is the sign.
        /// </summary>
        public static long ToSignedInteger(byte[] bytes, ushort bitLength, ushort bitOffset)
        {
            var value = ToUnsignedInteger(bytes, bitLength, bitOffset);
            var shift = 64 - bitLength;
            return shift >= 64 ? 0 : (long)(value << shift) >> shift;
        }

        /// <summary>
        /// The lowest bitLength bits of the value, in (bitLength + 7) / 8 little-endian bytes.
        /// </summary>
        public static byte[] UnsignedIntegerToBytes(ulong value, ushort bitLength)
        {
            var bytes = new byte[(bitLength + 7) / 8];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)(value >> (8 * i));
            }

            if (bitLength % 8 != 0)
            {
                bytes[^1] &= (byte)((1 << (bitLength % 8)) - 1);
            }

            return bytes;
        }

        public static byte[] SignedIntegerToBytes(long value, ushort bitLength)
        {
            return UnsignedIntegerToBytes((ulong)value, bitLength);
        }

        /// <summary>
        /// A big-endian IEEE 754 single whose lowest bit lies bitOffset bits from the end.
        /// </summary>
        public static float BytesToFloat(byte[] bytes, ushort bitOffset)
        {
            return BitConverter.Int32BitsToSingle((int)ToUnsignedInteger(bytes.CreateReverseArray(), 32, bitOffset));
        }

        /// <summary>
        /// The length bytes that end byteOffset bytes before the end, in their order.
        /// </summary>
        public static byte[] BytesToByteArrayFromOffset(byte[] bytes, ushort byteOffset, ushort length)
        {
            return bytes.Reverse().Skip(byteOffset).Take(length).Reverse().ToArray();
        }
    }
}
