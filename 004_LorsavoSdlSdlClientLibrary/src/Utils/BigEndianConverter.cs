/*
 * Reads and writes numbers in big-endian byte order by reversing the bytes around BitConverter.
 * BitConverter uses the host's order, so this reversal yields big-endian results on a
 * little-endian host.
 */
using System;
using System.Linq;

namespace Lorsavo.Common.Utils.Endianness
{
    public class BigEndianConverter : IBitConverter
    {
        /// <summary>
        /// Copies the 4 bytes from startIndex and reverses them, so BitConverter can read from
        /// index 0; fewer than 4 remaining bytes make BitConverter throw.
        /// </summary>
        public float ToSingle(byte[] value, int startIndex)
        {
            return BitConverter.ToSingle(value.Skip(startIndex).Take(4).Reverse().ToArray(), 0);
        }

        public double ToDouble(byte[] value, int startIndex)
        {
            return BitConverter.ToDouble(value.Skip(startIndex).Take(8).Reverse().ToArray(), 0);
        }

        public short ToInt16(byte[] value, int startIndex)
        {
            return BitConverter.ToInt16(value.Skip(startIndex).Take(2).Reverse().ToArray(), 0);
        }

        public ushort ToUInt16(byte[] value, int startIndex)
        {
            // Example: {0x12, 0x34} at index 0 becomes {0x34, 0x12} and reads as 0x1234 on a
            // little-endian host.
            return BitConverter.ToUInt16(value.Skip(startIndex).Take(2).Reverse().ToArray(), 0);
        }

        public int ToInt32(byte[] value, int startIndex)
        {
            return BitConverter.ToInt32(value.Skip(startIndex).Take(4).Reverse().ToArray(), 0);
        }

        public uint ToUInt32(byte[] value, int startIndex)
        {
            return BitConverter.ToUInt32(value.Skip(startIndex).Take(4).Reverse().ToArray(), 0);
        }

        public long ToInt64(byte[] value, int startIndex)
        {
            return BitConverter.ToInt64(value.Skip(startIndex).Take(8).Reverse().ToArray(), 0);
        }

        public ulong ToUInt64(byte[] value, int startIndex)
        {
            return BitConverter.ToUInt64(value.Skip(startIndex).Take(8).Reverse().ToArray(), 0);
        }

        public byte[] GetBytes(bool value)
        {
            // One byte, so the byte order does not matter.
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(short value)
        {
            // Reverses the host-order bytes, so on a little-endian host 0x1234 as short becomes
            // {0x12, 0x34}.
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(ushort value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(int value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(uint value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(long value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(ulong value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(float value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        public byte[] GetBytes(double value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }
    }
}
