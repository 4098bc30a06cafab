/*
 * Maps each data item to a typed sensor variable by switching on its DataType. Each variable gets
 * a VariableHandler built from three delegates: a default value, a read that fetches the item's
 * raw bytes from the accessor and decodes them, and a write that turns the value into bytes
 * through the matching ConvertWriteValue overload. Derived classes supply only the six write
 * conversions and may override string decoding. The lambdas capture the accessor, so each variable
 * keeps using the accessor it was created with.
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Builds a typed sensor variable for each data item by its data type. Reads take the item's
    /// bytes from the accessor (little-endian numbers); writes send what the protocol's
    /// ConvertWriteValue makes of the value.
    /// </summary>
    public abstract class SensorVariableFactoryBase : IFlexSensorVariableFactory
    {
        public ISensorVariable Create(IDataItem item, IFlexAccessor accessor)
        {
            // Nothing touches the device here; the read and write delegates run later, on each
            // read or write of the variable.
            switch (item.DataType)
            {
                case DataType.Integer:
                    return new IntegerSensorVariable(item, new VariableHandler<long?>(() => 0L,
                        () => ToInteger(accessor.ReadVariable(item)),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                case DataType.UInteger:
                    return new UIntegerSensorVariable(item, new VariableHandler<ulong?>(() => 0UL,
                        () => ToUInteger(accessor.ReadVariable(item)),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                // BitConverter reads the first 4 bytes in the machine's byte order and throws if
                // fewer come back.
                case DataType.Float:
                    return new FloatSensorVariable(item, new VariableHandler<float?>(() => 0f,
                        () => BitConverter.ToSingle(accessor.ReadVariable(item), 0),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                // Same as the float case, but with 8 bytes.
                case DataType.Double:
                    return new DoubleSensorVariable(item, new VariableHandler<double?>(() => 0d,
                        () => BitConverter.ToDouble(accessor.ReadVariable(item), 0),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                case DataType.String:
                    return new StringSensorVariable(item, new VariableHandler<string>(() => string.Empty,
                        () => ConvertStringVariable(item, accessor.ReadVariable(item)),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                // The bytes are returned exactly as the accessor gives them, without decoding.
                case DataType.OctetString:
                    return new OctetStringSensorVariable(item, new VariableHandler<byte[]>(() => Array.Empty<byte>(),
                        () => accessor.ReadVariable(item),
                        value => accessor.WriteVariable(item, ConvertWriteValue(accessor, item, value))));
                // Callers get null for any other data type and must check for it.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The text of a string item; it ends at the first zero byte.
        /// </summary>
        protected virtual string ConvertStringVariable(IDataItem item, byte[] data)
        {
            var text = item.GetStringEncoding().GetString(data);
            // For example, the bytes 'A','B',0,'C' decode to "AB"; without a zero byte, the whole
            // text is returned.
            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>
        /// C# picks the overload at compile time from the lambda's parameter type; for example, the
        /// Integer case's long? value selects this one.
        /// </summary>
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, long? value);
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, ulong? value);
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, float? value);
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, double? value);
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, string value);
        protected abstract byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, byte[] value);

        private static long ToInteger(byte[] data)
        {
            // Sign-extends from the item's width, e.g. a single 0xFF byte reads as -1.
            var value = (long)ToUInteger(data);
            // The width comes from the byte count alone. For example, 0xFE 0xFF gives 0xFFFE with
            // 16 bits and the top bit set, so 0xFFFE − 0x10000 = −2. With 8 or more bytes, no
            // adjustment is made because the cast already carries the sign. Empty data gives 0.
            var bits = data.Length * 8;
            return bits is > 0 and < 64 && (value & (1L << (bits - 1))) != 0 ? value - (1L << bits) : value;
        }

        private static ulong ToUInteger(byte[] data)
        {
            // Byte i is shifted left by 8·i, so the first byte is the least significant: {0x34,
            // 0x12} gives 0x1234. Bytes past the eighth are ignored, and empty data gives 0.
            return data.Take(8).Select((b, i) => (ulong)b << (8 * i)).Aggregate(0UL, (a, b) => a | b);
        }
    }
}
