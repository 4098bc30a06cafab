/*
 * Converts between byte buffers and typed values: booleans, floats, integers, strings, octet
 * strings, time stamps and time spans. The conversion is chosen from the DataType stored in a
 * DataItemBase's metadata. FromBytes dispatches on that type to a BytesTo* helper that reads at a
 * bit offset; the time, string and bool readers count that offset from the end of the buffer.
 * ToBytes first runs CheckDataType, so the value's runtime type must fit the declared type, then
 * dispatches on the runtime type to a *ToBytes helper. Time stamps are a 32-bit seconds field plus
 * a 32-bit binary fraction, counted from 1900 or from a 2036 wrap point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using static Ralrarex.Common.Import.IoLink.DataItem.StringItem;

namespace Ralrarex.Common.Import.IoLink.Utils
{
    public static class IoLinkVariableDataConverter
    {
        /// <summary>
        /// Value of one unit of a 32-bit binary fraction (2^-32 s). For example, a fraction field
        /// of 0x80000000 times this factor is 0.5 s.
        /// </summary>
        private static readonly double TimeConversionFactor = 1 / Math.Pow(2, 32);
        /// <summary>
        /// Dates at or after this instant are encoded as seconds counted from it. BytesToDateTime
        /// also uses it as the base for small second counts.
        /// </summary>
        private static readonly DateTime WrapDateTime = new DateTime(2036, 2, 7, 6, 28, 16);

        public static object FromBytes(byte[] bytes, ushort bitOffset, IDataItem dataItem)
        {
            // Only a DataItemBase carries the metadata that holds the DataType, so any other
            // IDataItem is rejected.
            var dataItemBase = dataItem as DataItemBase ?? throw new Exception("Only DataItemBase objects can be processed");

            var dataType = dataItemBase.GetValue<DataTypeMetaData, DataType>();
            switch (dataType)
            {
                case DataType.Boolean:
                    return BytesToBool(bytes, bitOffset);
                case DataType.Float:
                    return BytesToFloat(bytes, bitOffset);
                case DataType.Integer:
                    // Integers are read signed only when the item is a NumericalItemBase with
                    // IsSigned set. Every other Integer item reads the same bits unsigned.
                    var numIntegerItem = dataItem as NumericalItemBase;
                    if (numIntegerItem != null && numIntegerItem.IsSigned)
                    {
                        return BytesToLong(bytes, bitOffset, (ushort)dataItem.BitLength);
                    }

                    return BytesToULong(bytes, bitOffset, (ushort)dataItem.BitLength);
                case DataType.OctetString:
                    var octetStringItem = dataItem as OctetStringItem;
                    if (octetStringItem != null)
                    {
                        return BytesToOctetString(bytes, bitOffset, (ushort)octetStringItem.FixedLength);
                    }

                    // An OctetString item that is not an OctetStringItem falls through to the
                    // unsupported-type exception.
                    break;
                case DataType.String:
                    var stringItem = dataItem as StringItem;
                    if (stringItem != null)
                    {
                        return BytesToString(bytes, bitOffset, (ushort)stringItem.FixedLength, stringItem.Encoding);
                    }

                    break;
                case DataType.Time:
                    return BytesToDateTime(bytes, bitOffset);
                case DataType.TimeSpan:
                    // bitOffset is ignored here, because the whole buffer must be exactly the
                    // 8-byte time span.
                    return BytesToTimeSpan(bytes);
                case DataType.UInteger:
                    return BytesToULong(bytes, bitOffset, (ushort)dataItem.BitLength);
            }

            // Reached for DataType values without a case, and for String or OctetString items of
            // the wrong class.
            throw new Exception($"Data item type {dataItem.DataType} not supported! Or does not match {dataItem.DataType}");
        }

        public static byte[] ToBytes(object value, IDataItem dataItem)
        {
            var dataItemBase = dataItem as DataItemBase ?? throw new Exception("Only DataItemBase objects can be processed");

            var dataType = dataItemBase.GetValue<DataTypeMetaData, DataType>();
            // Mismatches throw here before encoding, so an int given for a UInteger item fails
            // instead of being encoded as signed.
            CheckDataType(value, dataType);

            switch (value)
            {
                case bool boolValue:
                    return BoolToBytes(boolValue);
                case float floatValue:
                    return FloatToBytes(floatValue);
                case int integerValue:
                    return LongToBytes(integerValue, dataItem.BitLength);
                case long integerValue:
                    return LongToBytes(integerValue, dataItem.BitLength);
                case uint uIntegerValue:
                    return ULongToBytes(uIntegerValue, dataItem.BitLength);
                case ulong uIntegerValue:
                    return ULongToBytes(uIntegerValue, dataItem.BitLength);
                // The caller's array is returned as the same instance, not a copy.
                case var _ when value is byte[] bytes:
                    return bytes;
                case var _ when value is byte byteValue:
                    return new []{ byteValue };
                // A string needs a StringItem for its fixed length and encoding; without one it
                // falls to the default case and throws.
                case var _ when value is string stringValue && dataItem is StringItem stringItem:
                    return StringToBytes(stringValue, stringItem.FixedLength, stringItem.Encoding);
                case DateTime dateTimeValue:
                    return DateTimeToBytes(dateTimeValue);
                case TimeSpan timeSpanValue:
                    return TimeSpanToBytes(timeSpanValue);
                default:
                    throw new Exception($"Type conversion from data type {value.GetType()} is not supported!");
            }
        }

        public static byte[] ULongToBytes(ulong uLongValue, int length)
        {
            return DataEncoder.UnsignedIntegerToBytes(uLongValue, (ushort)length);
        }

        /// <summary>
        /// Reads the 8 bytes as a signed 64-bit count of 2^-32 s units, most significant byte first
        /// on a little-endian host. For example, 00 00 00 01 80 00 00 00 gives 0x180000000 × 2^-32
        /// = 1.5 s.
        /// </summary>
        public static TimeSpan BytesToTimeSpan(byte[] bytes)
        {
            if (bytes.Length != 8)
            {
                throw new ArgumentException("TimeSpan type requires 8 bytes.");
            }

            var bigEndianBytes = ByteArrayEx.CreateReverseArray(bytes);
            return TimeSpan.FromSeconds(BitConverter.ToInt64(bigEndianBytes, 0) * TimeConversionFactor);
        }

        public static byte[] TimeSpanToBytes(TimeSpan timeSpanValue)
        {
            // This is the inverse of BytesToTimeSpan: TotalSeconds × 2^32 is truncated to ulong
            // and the byte order is reversed, so 1.5 s becomes 00 00 00 01 80 00 00 00 on a
            // little-endian host.
            return ByteArrayEx.CreateReverseArray(BitConverter.GetBytes((ulong)(timeSpanValue.TotalSeconds / TimeConversionFactor)));
        }

        public static DateTime BytesToDateTime(byte[] bytes, ushort bitOffset)
        {
            var byteOffset = bitOffset / 8;
            // Eight bytes must remain before the offset point; bitOffset / 8 drops any sub-byte
            // bits.
            if (bytes.Length < 8 + byteOffset)
            {
                throw new ArgumentException("Time type requires min 8 bytes.");
            }

            // Selects the 8 bytes that end byteOffset bytes before the buffer's end, keeping their
            // order. For a 10-byte buffer, an offset of 0 picks bytes 2..9 and an offset of 16
            // picks bytes 0..7.
            bytes = ByteArrayEx.CreateReverseArray(bytes.Reverse().Skip(byteOffset).Take(8).ToArray());
            // The first four selected bytes are whole seconds and the last four are the fraction.
            // Each is reversed so BitConverter reads it most significant byte first on a
            // little-endian host.
            var secondsBytes = ByteArrayEx.CreateReverseArray(bytes.Take(4).ToArray());
            var fractionsOfSecondBytes = ByteArrayEx.CreateReverseArray(bytes.Skip(4).ToArray());

            var seconds = BitConverter.ToUInt32(secondsBytes, 0);
            var fractionsOfSecond = BitConverter.ToUInt32(fractionsOfSecondBytes, 0);

            DateTime dt;

            // Second counts below this threshold are taken as counted from the 2036 wrap point,
            // and larger ones from 1900-01-01. So seconds = 0 decodes to 2036-02-07 06:28:16.
            if (seconds < 2650752000)
            {
                dt = new DateTime(2036, 2, 7, 6, 28, 16);
            }
            else
            {
                dt = new DateTime(1900, 1, 1, 0, 0, 0);
            }

            var restSeconds = fractionsOfSecond * TimeConversionFactor;
            // Seconds and fraction are combined and rounded to 100 ns ticks. A fraction of
            // 0x80000000 adds 0.5 s, which is 5,000,000 ticks.
            var ticks = (long)Math.Round((seconds + restSeconds) * 10000000);
            return dt.AddTicks(ticks);
        }

        public static byte[] DateTimeToBytes(DateTime dateTimeValue)
        {
            uint seconds;
            uint fractionsOfSecond;
            TimeSpan timeSpan;

            // Dates at or after the wrap point restart the seconds count at zero. For example,
            // 2036-02-07 06:28:16.5 encodes as 00 00 00 00 80 00 00 00.
            if (dateTimeValue >= WrapDateTime)
            {
                timeSpan = dateTimeValue.Subtract(WrapDateTime);
                var totalSeconds = timeSpan.TotalSeconds;
                // The cast keeps only whole seconds; the leftover part is scaled by 2^32 into the
                // fraction field.
                seconds = (uint)totalSeconds;
                fractionsOfSecond = (uint)((totalSeconds - seconds) / TimeConversionFactor);
                var result = new List<byte>();
                // Each 4-byte field is reversed so it comes out most significant byte first on a
                // little-endian host, with seconds before fraction.
                result.AddRange(BitConverter.GetBytes(seconds).Reverse());
                result.AddRange(BitConverter.GetBytes(fractionsOfSecond).Reverse());
                return result.ToArray();
            }
            else
            {
                // Dates before the wrap point count from 1900-01-01 with the same field layout.
                timeSpan = dateTimeValue.Subtract(new DateTime(1900, 1, 1));
                var totalSeconds = timeSpan.TotalSeconds;
                seconds = (uint)totalSeconds;
                fractionsOfSecond = (uint)((totalSeconds - seconds) / (1 / Math.Pow(2, 32)));
                var result = new List<byte>();
                result.AddRange(BitConverter.GetBytes(seconds).Reverse());
                result.AddRange(BitConverter.GetBytes(fractionsOfSecond).Reverse());
                return result.ToArray();
            }
        }

        public static string BytesToString(byte[] bytes, ushort bitOffset, ushort length, EncodingEnum encodingEnum)
        {
            // Strings can only start on a whole byte.
            if (bitOffset % 8 != 0)
            {
                throw new ArgumentException("Strings must be byte aligned.");
            }

            var byteOffset = bitOffset / 8;
            // Takes length bytes ending byteOffset bytes before the buffer's end, keeping their
            // order. For a 6-byte buffer, bitOffset 8 and length 3 give bytes 2..4; a short buffer
            // yields fewer bytes.
            return DataEncoder.BytesToString(bytes.Reverse().Skip(byteOffset).Take(length).Reverse().ToArray(), encodingEnum);
        }

        public static byte[] BytesToOctetString(byte[] bytes, ushort bitOffset, ushort length)
        {
            // bitOffset / 8 drops any sub-byte part of the offset.
            return ByteArrayConverter.BytesToByteArrayFromOffset(bytes, (ushort)(bitOffset / 8), length);
        }

        public static ulong BytesToULong(byte[] bytes, ushort bitOffset, ushort bitLength)
        {
            var bitLengthParamValue = bitLength;
            var bytesLength = bytes?.Length ?? 0;

            // If offset plus length runs past the buffer, the length is cut to the buffer's total
            // bits, not the remaining bits. For example, 2 bytes with offset 4 and length 16 gives
            // 20 > 16, so the length becomes 16. A null buffer counts as 0 bytes.
            if (bitOffset + bitLengthParamValue > bytesLength * 8)
            {
                bitLengthParamValue = (ushort)(bytesLength * 8);
            }

            return DataEncoder.BytesToUnsignedInteger(bytes, bitOffset, bitLengthParamValue);
        }

        public static long BytesToLong(byte[] bytes, ushort bitOffset, ushort bitLength)
        {
            // Unlike BytesToULong, the bit length is passed on without clamping.
            return DataEncoder.BytesToSignedInteger(bytes, bitOffset, bitLength);
        }

        public static byte[] StringToBytes(string stringValue, int? length, EncodingEnum encodingEnum)
        {
            if (length == null)
            {
                throw new Exception("Length value needs to be set for string conversion");
            }

            var result = new List<byte>{};

            result.AddRange(DataEncoder.StringToBytes(stringValue, encodingEnum));
            // The encoded bytes are padded with zeros or cut to exactly length bytes. For example,
            // 2 encoded bytes with length 4 gain 2 zero bytes, and 6 encoded bytes with length 4
            // keep the first 4.
            if (result.Count < length)
            {
                var paddingCount = length - result.Count;
                for (var i = 0; i < paddingCount; i++)
                {
                    result.Add(0);
                }

                return result.ToArray();
            }

            if (result.Count > length)
            {
                return result.Take((int)length).ToArray();
            }

            return result.ToArray();
        }

        public static byte[] LongToBytes(long value, int? bitLength)
        {
            if (bitLength == null)
            {
                throw new Exception("Bit length needs to be set for integer conversion");
            }

            return DataEncoder.SignedIntegerToBytes(value, (ushort)bitLength.Value);
        }

        public static float BytesToFloat(byte[] bytes, ushort bitOffset)
        {
            return ByteArrayConverter.BytesToFloat(bytes, bitOffset);
        }

        public static bool BytesToBool(byte[] bytes, ushort bitOffset)
        {
            // The buffer is reversed, so bit 0 is the least significant bit of the last byte. For
            // { 0x01, 0x80 }, offset 7 reads the top bit of 0x80 and returns true.
            var bitArray = new BitArray(ByteArrayEx.CreateReverseArray(bytes));
            return bitArray[bitOffset];
        }

        public static byte[] BoolToBytes(bool value)
        {
            // False is written as 0x00 and true as 0xFF, one byte each.
            if (value == false)
            {
                return new byte[] { 0 };
            }

            return new byte[] { 255 };
        }

        public static byte[] FloatToBytes(float value)
        {
            // The float is written in reversed BitConverter order, which is big-endian on a
            // little-endian host.
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        /// <summary>
        /// Returns only when the value's runtime type is one accepted for dataType. Integer accepts
        /// int or long, UInteger accepts uint or ulong, and OctetString accepts byte or byte[].
        /// Every other pairing throws, and a null value matches none of the checks.
        /// </summary>
        private static void CheckDataType(object value, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Boolean:
                    if (value is bool)
                    {
                        return;
                    }
                    
                    break;
                case DataType.Float:
                    if (value is float)
                    {
                        return;
                    }

                    break;
                case DataType.Integer:
                    if (value is long or int)
                    {
                        return;
                    }

                    break;
                case DataType.UInteger:
                    if (value is ulong or uint)
                    {
                        return;
                    }

                    break;
                case DataType.OctetString:
                    if (value is byte or byte[])
                    {
                        return;
                    }

                    break;
                case DataType.String:
                    if (value is string)
                    {
                        return;
                    }

                    break;
                case DataType.Time:
                    if (value is DateTime)
                    {
                        return;
                    }

                    break;
                case DataType.TimeSpan:
                    if (value is TimeSpan)
                    {
                        return;
                    }

                    break;
                // DataType values without a case are always rejected.
                default:
                    break;
            }

            throw new ArgumentException($"Value {value.GetType().Name} can not be applied with data item type {dataType}");
        }
    }
}
