using System;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Converts CANopen object values; CANopen sends numbers least significant byte first.
/// </summary>
public static class VariableDataConverter
{
    /// <summary>
    /// Takes up to the first eight bytes.
    /// </summary>
    public static ulong BytesToUInteger(byte[] data)
    {
        ulong value = 0;
        for (var i = Math.Min(data.Length, 8) - 1; i >= 0; i--)
        {
            value = value << 8 | data[i];
        }

        return value;
    }

    /// <summary>
    /// The low byteCount bytes of the value; higher bytes are dropped.
    /// </summary>
    public static byte[] UIntegerToBytes(int byteCount, ulong value)
    {
        var data = new byte[byteCount];
        for (var i = 0; i < byteCount; i++)
        {
            data[i] = (byte)(value >> (8 * i));
        }

        return data;
    }
}
