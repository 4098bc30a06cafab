/*
 * Declares conversions between numbers and byte arrays in a byte order that each implementation
 * fixes. Each To* method reads a value from the array starting at startIndex. The GetBytes
 * overloads give a value's bytes in that same order, so their output reads back through the
 * matching To* method of the same implementation.
 */
namespace Lorsavo.Common.Utils.Endianness
{
    /// <summary>
    /// Converts between values and bytes in one fixed byte order, whatever the host order is.
    /// </summary>
    public interface IBitConverter
    {
        float ToSingle(byte[] value, int startIndex);
        double ToDouble(byte[] value, int startIndex);
        short ToInt16(byte[] value, int startIndex);
        ushort ToUInt16(byte[] value, int startIndex);
        int ToInt32(byte[] value, int startIndex);
        uint ToUInt32(byte[] value, int startIndex);
        long ToInt64(byte[] value, int startIndex);
        ulong ToUInt64(byte[] value, int startIndex);
        /// <summary>
        /// bool has no matching To* method.
        /// </summary>
        byte[] GetBytes(bool value);
        byte[] GetBytes(short value);
        byte[] GetBytes(ushort value);
        byte[] GetBytes(int value);
        byte[] GetBytes(uint value);
        byte[] GetBytes(long value);
        byte[] GetBytes(ulong value);
        byte[] GetBytes(float value);
        byte[] GetBytes(double value);
    }
}
