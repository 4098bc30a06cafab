using System.Linq;
using System.Text;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Converts the values of Flex data items to and from their bytes: numbers little-endian (the
    /// accessors turn the wire order around), text in the item's encoding (ASCII without one).
    /// </summary>
    public static class VariableDataConverter
    {
        public static ulong BytesToUInteger(IDataItem item, byte[] data)
        {
            return data.Take(8).Select((b, i) => (ulong)b << (8 * i)).Aggregate(0UL, (a, b) => a | b);
        }

        /// <summary>
        /// Sign-extends from the item's bit length (or the data's width without one), so 0xFF in
        /// 8 bits gives -1.
        /// </summary>
        public static long BytesToInteger(IDataItem item, byte[] data)
        {
            var value = (long)BytesToUInteger(item, data);
            var bits = item.BitLength > 0 ? item.BitLength : data.Length * 8;
            return bits is > 0 and < 64 && (value & (1L << (bits - 1))) != 0 ? value - (1L << bits) : value;
        }

        public static string BytesToString(IDataItem item, byte[] data, bool removeNullTerminator)
        {
            var text = item.GetStringEncoding().GetString(data);
            if (!removeNullTerminator)
            {
                return text;
            }

            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        public static byte[] StringToBytes(IDataItem item, string value)
        {
            return item.GetStringEncoding().GetBytes(value ?? string.Empty);
        }

        public static byte[] UIntegerToBytes(int byteCount, ulong? value)
        {
            return Enumerable.Range(0, byteCount).Select(i => (byte)(value.GetValueOrDefault() >> (8 * i))).ToArray();
        }

        public static byte[] IntegerToBytes(int byteCount, long? value)
        {
            return UIntegerToBytes(byteCount, (ulong?)value);
        }

        /// <summary>
        /// As many bytes as the item's bit length needs.
        /// </summary>
        public static byte[] UIntegerToBytes(IDataItem item, ulong value)
        {
            return UIntegerToBytes((item.BitLength + 7) / 8, value);
        }

        public static Encoding GetStringEncoding(this IDataItem item)
        {
            return item.GetValue<StringEncodingMetaData, Encoding>() ?? Encoding.ASCII;
        }

        public static int GetStringLength(this IDataItem item)
        {
            return item.GetValue<StringLengthMetaData, int>();
        }
    }
}
