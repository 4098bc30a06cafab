/*
 * Turns CPX data items into sensor variables whose handlers read and write through a flex
 * accessor. A composite item becomes a composite variable built with this factory, and a generic
 * item gets an integer, unsigned or string handler. Reads parse the ASCII reply for the text after
 * "commandId=". Writes send the value as text, or as a single raw byte for 1-byte unsigned items.
 * The handlers' plain getters return a fixed default (0 or empty), and only the real-value getter
 * contacts the device.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices.Cpx
{
    public class SensorVariableFactory : IFlexSensorVariableFactory
    {
        public ISensorVariable Create(IDataItem item, IFlexAccessor accessor)
        {
            // The composite case is checked before the generic one, so record items always get a
            // CompositeSensorVariable.
            if (item is GenericCompositeDataItem compositeDataItem)
            {
                return new CompositeSensorVariable(compositeDataItem, this, accessor);
            }

            if (item is not GenericDataItem)
            {
                return null;
            }

            switch (item.DataType)
            {
                case DataType.Integer:
                    return new IntegerSensorVariable(item, CreateIntegerVariableHandler(item, accessor));
                case DataType.UInteger:
                    return new UIntegerSensorVariable(item, CreateUIntegerVariableHandler(item, accessor));
                case DataType.String:
                    return new StringSensorVariable(item, CreateStringVariableHandler(item, accessor));
                // SignedInt24 and non-generic items yield null instead of a variable, while any
                // other unhandled type throws.
                case DataType.SignedInt24:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private VariableHandler<long?> CreateIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            Func<long?> fnGetValue = () => 0L;
            Func<long?> fnGetRealValue = () =>
            {
                var data = accessor.ReadVariable(item);
                // If the command tag is missing, the extractor returns null and int.Parse throws
                // ArgumentNullException.
                return int.Parse(ExtractValueStringByCommand(data, item.GetValue<CpxCommandIdMetaData, string>(), item));
            };
            Action<long?> fnSetValue = value =>
            {
                if (value != null)
                {
                    var valueString = value.ToString();
                    var byteArrayData = VariableDataConverter.StringToBytes(item, valueString);
                    accessor.WriteVariable(item, byteArrayData);
                }
            };

            return new VariableHandler<long?>(fnGetValue, fnGetRealValue, fnSetValue);
        }

        private VariableHandler<ulong?> CreateUIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            Func<ulong?> fnGetValue = () => 0ul;
            Func<ulong?> fnGetRealValue = () =>
            {
                var data = accessor.ReadVariable(item);
                var value = ExtractValueStringByCommand(data, item.GetValue<CpxCommandIdMetaData, string>(), item);
                // This mode applies when the factory set a string length of 1, meaning 8 bits.
                if (item.GetValue<StringLengthMetaData, int>() == 1) // If variable has length 1 byte, encode data as single byte.
                {
                    var rawString = VariableDataConverter.BytesToString(item, data, false);
                    var rawTag = item.GetValue<CpxCommandIdMetaData, string>() + "=";
                    var rawIndex = rawString.IndexOf(rawTag, StringComparison.Ordinal);
                    // The character right after the tag is returned as its code. For example, a
                    // raw reply "XY=A" returns 65. If the tag is missing or ends the string, the
                    // first character of the extracted value is used instead.
                    return rawIndex >= 0 && rawIndex + rawTag.Length < rawString.Length ? rawString[rawIndex + rawTag.Length] : value[0];
                }

                return uint.Parse(value);
            };
            Action<ulong?> fnSetValue = value =>
            {
                if (value != null)
                {
                    if (item.GetValue<StringLengthMetaData, int>() == 1) // If variable has length 1 byte, encode data as single byte.
                    {
                        // The value is truncated to its low byte, so 300 is sent as 44.
                        accessor.WriteVariable(item, new[] { (byte)value.Value });
                    }
                    else
                    {
                        var valueString = value.ToString();
                        var byteArrayData = VariableDataConverter.StringToBytes(item, valueString);
                        accessor.WriteVariable(item, byteArrayData);
                    }
                }
            };

            return new VariableHandler<ulong?>(fnGetValue, fnGetRealValue, fnSetValue);
        }

        private VariableHandler<string> CreateStringVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            Func<string> fnGetValue = () => string.Empty;
            Func<string> fnGetRealValue = () =>
            {
                var commandId = item.GetValue<CpxCommandIdMetaData, string>();
                var data = accessor.ReadVariable(item);
                return ExtractValueStringByCommand(data, commandId, item);
            };
            Action<string> fnSetValue = value =>
            {
                var maxLength = item.GetStringLength();
                // A maxLength of 0 or less turns off the length check.
                if (maxLength > 0 && value.Length > maxLength)
                {
                    throw new ArgumentOutOfRangeException($"Max. sting length is {maxLength}");
                }

                // Short values are right-aligned with leading spaces. For example, "ab" with a
                // maximum of 5 becomes "   ab".
                string validValue = value.PadLeft(maxLength, ' ');
                var byteArrayData = VariableDataConverter.StringToBytes(item, validValue);
                accessor.WriteVariable(item, byteArrayData);
            };

            return new VariableHandler<string>(fnGetValue, fnGetRealValue, fnSetValue);
        }

        private string ExtractValueStringByCommand(byte[] data, string command, IDataItem item)
        {
            // The choice between the two parsing modes depends only on how many '=' characters the
            // reply contains.
            var asciiString = VariableDataConverter.BytesToString(item, data, false);

            // Read from Evaluation Port is multiline String with more then one '=' response
            var commandResponseCount = asciiString.Count(c => c == '=');
            var commandTag = command + "=";
            if (commandResponseCount > 1)
            {
                // In multi-response mode the reply is split on spaces, and the first token
                // containing the tag wins. For example, "A=1 B=2" with command "B" gives "2". A
                // value that itself contains a space is cut at that space.
                var lines = asciiString.Split(' ');
                foreach (var line in lines)
                {
                    var commandResponseIndex = line.IndexOf(commandTag, StringComparison.Ordinal);
                    if (commandResponseIndex >= 0)
                    {
                        var value = line.Substring(commandResponseIndex + commandTag.Length).Trim(' ');
                        return value;
                    }
                }
            }
            else
            {
                // In single-response mode everything after the tag up to the end of the reply is
                // returned, with whitespace trimmed. For example, "SN= 123\r" gives "123".
                var commandResponseIndex = asciiString.IndexOf(commandTag, StringComparison.Ordinal);
                if (commandResponseIndex >= 0)
                {
                    var value = asciiString.Substring(commandResponseIndex + commandTag.Length).Trim();
                    return value;
                }
            }

            // Null means the tag was not found in either mode, and callers that parse the result
            // then throw.
            return null;
        }
    }
}
