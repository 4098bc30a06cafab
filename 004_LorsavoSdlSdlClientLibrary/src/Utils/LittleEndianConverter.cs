/*
 * Forwards reads and writes straight to BitConverter, which uses the host's byte order, so results
 * are little-endian on a little-endian host. Example: {0x34, 0x12} at index 0 reads as 0x1234 as
 * UInt16 on such a host. Reads throw when startIndex plus the value size passes the array end.
 */
using System;
using System.Linq;

namespace Lorsavo.Common.Utils.Endianness
{
    public class LittleEndianConverter : IBitConverter
    {
        public float ToSingle(byte[] value, int startIndex)
        {
            return BitConverter.ToSingle(value, startIndex);
        }

        public double ToDouble(byte[] value, int startIndex)
        {
            return BitConverter.ToDouble(value, startIndex);
        }

        public short ToInt16(byte[] value, int startIndex)
        {
            return BitConverter.ToInt16(value, startIndex);
        }

        public ushort ToUInt16(byte[] value, int startIndex)
        {
            return BitConverter.ToUInt16(value, startIndex);
        }

        public int ToInt32(byte[] value, int startIndex)
        {
            return BitConverter.ToInt32(value, startIndex);
        }

        public uint ToUInt32(byte[] value, int startIndex)
        {
            return BitConverter.ToUInt32(value, startIndex);
        }

        public long ToInt64(byte[] value, int startIndex)
        {
            return BitConverter.ToInt64(value, startIndex);
        }

        public ulong ToUInt64(byte[] value, int startIndex)
        {
            return BitConverter.ToUInt64(value, startIndex);
        }

        public byte[] GetBytes(bool value)
        {
            // One byte, so the byte order does not matter.
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(short value)
        {
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(ushort value)
        {
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(int value)
        {
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(uint value)
        {
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(long value)
        {
            // ToArray only copies the array; the byte order stays as BitConverter returns it.
            return BitConverter.GetBytes(value).ToArray();
        }

        public byte[] GetBytes(ulong value)
        {
            return BitConverter.GetBytes(value).ToArray();
        }

        public byte[] GetBytes(float value)
        {
            return BitConverter.GetBytes(value);
        }

        public byte[] GetBytes(double value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
