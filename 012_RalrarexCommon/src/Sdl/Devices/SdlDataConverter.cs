using System.Text;
using Lorsavo.Common.Utils.Endianness;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// Converts the data of an SDL data identifier to and from values. SDL sends numbers most
/// significant byte first (as the SDL service layer does) and text as ASCII.
/// </summary>
public static class SdlDataConverter
{
    private static readonly IBitConverter BitConverter = new BigEndianConverter();

    /// <summary>
    /// The width is the length of the data; the top bit of the first byte is the sign.
    /// </summary>
    public static long? BytesToInteger(IDataItem item, byte[] data)
    {
        long value = data.Length > 0 && (data[0] & 0x80) != 0 ? -1 : 0;
        foreach (var b in data)
        {
            value = value << 8 | b;
        }

        return value;
    }

    public static ulong? BytesToUInteger(IDataItem item, byte[] data)
    {
        ulong value = 0;
        foreach (var b in data)
        {
            value = value << 8 | b;
        }

        return value;
    }

    /// <summary>
    /// As many bytes as the item's bit length needs; higher bytes of the value are dropped.
    /// </summary>
    public static byte[] IntegerToBytes(IDataItem item, long? value)
    {
        return UIntegerToBytes(item, (ulong)value.Value);
    }

    public static byte[] UIntegerToBytes(IDataItem item, ulong? value)
    {
        var data = new byte[(item.BitLength + 7) / 8];
        for (var i = 0; i < data.Length; i++)
        {
            data[data.Length - 1 - i] = (byte)(value.Value >> (8 * i));
        }

        return data;
    }

    /// <summary>
    /// Any nonzero first byte is true.
    /// </summary>
    public static bool? BytesToBoolean(IDataItem item, byte[] data) => data[0] != 0;

    public static byte[] BooleanToBytes(IDataItem item, bool? value) => BitConverter.GetBytes(value.Value);

    public static float? BytesToFloat(IDataItem item, byte[] data) => BitConverter.ToSingle(data, 0);

    public static byte[] FloatToBytes(IDataItem item, float? value) => BitConverter.GetBytes(value.Value);

    public static double? BytesToDouble(IDataItem item, byte[] data) => BitConverter.ToDouble(data, 0);

    public static byte[] DoubleToBytes(IDataItem item, double? value) => BitConverter.GetBytes(value.Value);

    public static string BytesToString(IDataItem item, byte[] data) => Encoding.ASCII.GetString(data);

    public static byte[] StringToBytes(IDataItem item, string value) => Encoding.ASCII.GetBytes(value);
}
