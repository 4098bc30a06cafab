/*
 * Builds ModBus sensor variables from imported data items. Create picks a variable type from the
 * item kind and data type, and gives it a handler whose delegates read and write through the
 * accessor. Reads fetch the item, or each item listed in ItemsToCombineMetaData, and concatenate
 * the bytes before decoding. Writes turn values into byte-reversed register bytes, or splice one
 * byte into a freshly read register when a specific byte index is set. Failures are logged and
 * rethrown, wrapped with the item name.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices.ModBus.MetaData;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus
{
    public partial class SensorVariableFactory : IFlexSensorVariableFactory
    {
        private static readonly ILogger Logger = Logger<SensorVariableFactory>.Create();

        /// <summary>
        /// Bytes per register; WriteHalfRegisterString accepts only byte indexes below this value,
        /// that is 0 or 1.
        /// </summary>
        public const byte RegisterLength = 2;

        #region Implementation of IFlexSensorVariableFactory

        /// <summary>
        /// Returns a CompositeSensorVariable for composite items, handing it this factory, and a
        /// typed variable for plain generic items. Any other item type yields null rather than an
        /// exception, so callers must handle a null result.
        /// </summary>
        public ISensorVariable Create(IDataItem item, IFlexAccessor accessor)
        {
            switch (item)
            {
                case GenericCompositeDataItem dataItem:
                    return new CompositeSensorVariable(dataItem, accessor, this);
                case GenericDataItem _:
                    switch (item.DataType)
                    {
                        case DataType.Integer:
                            return new IntegerSensorVariable(
                                item,
                                CreateIntegerVariableHandler(item, accessor));
                        case DataType.UInteger:
                            // An unsigned item that carries a command becomes a trigger: writing
                            // to it sends the command instead of writing a register value.
                            var hasCommandMetaData = item.GetValue<FlexCommandMetaData, IFlexCommand>() != null;

                            return new UIntegerSensorVariable(
                                item,
                                hasCommandMetaData
                                    ? CreateCommandHandler(item, accessor)
                                    : CreateUIntegerVariableHandler(item, accessor));
                        case DataType.String:
                            return new StringSensorVariable(
                                item,
                                CreateStringVariableHandler(item, accessor));
                        // A generic item of any other data type throws here, whereas an unknown
                        // item kind returns null below.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// The first two delegates both return 0, and the write delegate ignores the value it is
        /// given and only sends the item's command.
        /// </summary>
        public VariableHandler<ulong?> CreateCommandHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<ulong?>(
                () => 0UL,
                () => 0UL,
                value =>
                {
                    SendCommand(item, accessor);
                });
        }

        /// <summary>
        /// Returns without error, doing nothing, when the accessor cannot send commands or when the
        /// item has no FlexCommandMetaData.
        /// </summary>
        protected void SendCommand(IDataItem item, IFlexAccessor accessor)
        {
            var commandAccessor = accessor as ICanSendFlexCommands;

            if (commandAccessor is null)
            {
                return;
            }

            var command = item.GetValue<FlexCommandMetaData, IFlexCommand>();

            if (command is null)
            {
                return;
            }

            commandAccessor.SendCommand(command);
        }

        /// <summary>
        /// Reads the item's bytes and decodes them by total length with BitConverter in host byte
        /// order; for example, two combined registers returning four bytes decode as an Int32. Any
        /// length other than 1, 2, 4 or 8, including an empty read, throws.
        /// </summary>
        private static VariableHandler<long?> CreateIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<long?>(
                () => 0L,
                () =>
                {
                    var response = ReadVariables(item, accessor).ToArray();

                    switch (response.Length)
                    {
                        // A single byte is widened without sign extension, so 0xFF reads as 255,
                        // not -1.
                        case 1:
                            return response[0];
                        case 2:
                            return BitConverter.ToInt16(response, 0);
                        case 4:
                            return BitConverter.ToInt32(response, 0);
                        case 8:
                            return BitConverter.ToInt64(response, 0);
                        default:
                            throw new Exception($"Response length {response.Length} not supported!");
                    }
                },
                value =>
                {
                    if (!value.HasValue)
                    {
                        throw new Exception("Got no value to write to sensor!");
                    }

                    WriteNumericVariables(item, accessor, value);
                });
        }

        /// <summary>
        /// Uses the same reading and writing as the signed handler, but decodes with the unsigned
        /// BitConverter readers.
        /// </summary>
        private static VariableHandler<ulong?> CreateUIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<ulong?>(
                () => 0UL,
                () =>
                {
                    var response = ReadVariables(item, accessor).ToArray();

                    switch (response.Length)
                    {
                        case 1:
                            return response[0];
                        case 2:
                            return BitConverter.ToUInt16(response, 0);
                        case 4:
                            return BitConverter.ToUInt32(response, 0);
                        case 8:
                            return BitConverter.ToUInt64(response, 0);
                        default:
                            throw new Exception($"Response length {response.Length} not supported!");
                    }
                },
                value =>
                {
                    if (!value.HasValue)
                    {
                        throw new Exception("Got no value to write to sensor!");
                    }

                    WriteNumericVariables(item, accessor, value);
                });
        }

        /// <summary>
        /// Reads concatenate all bytes and hand them to VariableDataConverter; writes choose the
        /// single-byte path or the whole-register path from the item's byte index metadata.
        /// </summary>
        private static VariableHandler<string> CreateStringVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<string>(
                () => string.Empty,
                () =>
                {
                    var buf = ReadVariables(item, accessor);

                    return VariableDataConverter.BytesToString(item, buf.ToArray(), true);
                },
                value =>
                {
                    var specificByteIndex = item.GetValue<SpecificResponseByteIndexMetaData, byte?>();
                    if (specificByteIndex != null)
                    {
                        WriteHalfRegisterString(item, accessor, value, specificByteIndex);
                    }
                    else
                    {
                        WriteOneOrMultipleRegisterString(item, accessor, value);
                    }
                });
        }

        /// <summary>
        /// Reads the item itself, or each item in its ItemsToCombineMetaData list in order, and
        /// appends their bytes into one list; a null item returns an empty list.
        /// </summary>
        private static List<byte> ReadVariables(IDataItem item, IFlexAccessor accessor)
        {
            var list = new List<byte>();
            var itemsToRead = new List<IDataItem>();
            if (item == null)
            {
                return list;
            }

            try
            {
                // An empty combine list means nothing is read, and an empty byte list comes back.
                if (item.GetValue<ItemsToCombineMetaData, List<IDataItem>>() != null)
                {
                    itemsToRead.AddRange(item.GetValue<ItemsToCombineMetaData, List<IDataItem>>());
                }
                else
                {
                    itemsToRead.Add(item);
                }

                foreach (var itemToRead in itemsToRead)
                {
                    list.AddRange(accessor.ReadVariable(itemToRead).ToList());
                }

                return list;
            }
            catch (Exception ex)
            {
                // Any read failure is logged and then rethrown with the item name, keeping the
                // original exception as the inner exception.
                var errorMessage = $"Could not read variable: {item.Name}" + "\nException: " + ex.Message;
                Logger.Warning(ex, errorMessage);
                throw new Exception(errorMessage, ex);
            }
        }

        /// <summary>
        /// With no byte index, the value becomes a reversed two-byte register. With an index, the
        /// register is read first and only that one byte is replaced, without reversing.
        /// </summary>
        private static void WriteNumericVariables<T>(IDataItem item, IFlexAccessor accessor, T value)
        {
            try
            {
                var specificByteIndex = item.GetValue<SpecificResponseByteIndexMetaData, byte?>();
                var bytesToWrite = specificByteIndex == null
                    ? GenerateBytesToWrite(value, item)
                    : GenerateBytesToWriteHalfRegister(value, item, accessor, specificByteIndex);

                accessor.WriteVariable(item, bytesToWrite);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Could not write numeric variable: {item.Name}" + "\nException: " + ex.Message;
                Logger.Warning(ex, errorMessage);
                throw new Exception(errorMessage, ex);
            }
        }

        private static void WriteHalfRegisterString(IDataItem item, IFlexAccessor accessor, string value, byte? specificIndex)
        {
            try
            {
                // Only index 0 or 1 is accepted, since a register holds RegisterLength bytes; a
                // null index is rejected as well.
                if (!specificIndex.HasValue || specificIndex >= RegisterLength)
                {
                    throw new Exception("Could not write string because specific byte index is out of range");
                }

                var bytesToWrite = GenerateBytesToWriteHalfRegister(value, item, accessor, specificIndex);

                accessor.WriteVariable(item, bytesToWrite);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Could not write string variable: {item.Name}" + "\nException: " + ex.Message;
                Logger.Warning(ex, errorMessage);
                throw new Exception(errorMessage, ex);
            }
        }

        /// <summary>
        /// Writes the string across the item, or across each combined item, two bytes per register,
        /// padding with zero once the bytes run out.
        /// </summary>
        private static void WriteOneOrMultipleRegisterString(IDataItem item, IFlexAccessor accessor, string value)
        {
            try
            {
                var combinedItems = item.GetValue<ItemsToCombineMetaData, List<IDataItem>>();
                var itemsToWrite = new List<IDataItem>();
                if (combinedItems != null)
                {
                    itemsToWrite.AddRange(combinedItems);
                }
                else
                {
                    itemsToWrite.Add(item);
                }

                // This check counts characters and allows two per register, so three items take up
                // to six characters.
                if (value.Length > itemsToWrite.Count * 2)
                {
                    throw new Exception("String is too long to write into registers");
                }

                var writeCount = 0;
                var bytesToWrite = VariableDataConverter.StringToBytes(item, value);
                // Example: bytes [a, b, c] over two items give registers [a, b] and [c, 0], which
                // GenerateBytesToWrite reverses to [b, a] and [0, c].
                foreach (var i in itemsToWrite)
                {
                    var byteOne = (byte)0;
                    var byteTwo = (byte)0;
                    if (writeCount < bytesToWrite.Length)
                    {
                        byteOne = bytesToWrite[writeCount];
                    }

                    writeCount++;

                    if (writeCount < bytesToWrite.Length)
                    {
                        byteTwo = bytesToWrite[writeCount];
                    }

                    writeCount++;

                    // The parent item is passed, but a List<byte> is only reversed, so the item's
                    // settings do not affect this conversion.
                    var bytesOfRegister = GenerateBytesToWrite(new List<byte> { byteOne, byteTwo }, item);

                    accessor.WriteVariable(i, bytesOfRegister);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Could not write variable: {item.Name}" + "\nException: " + ex.Message;
                Logger.Warning(ex, errorMessage);
                throw new Exception(errorMessage, ex);
            }
        }

        /// <summary>
        /// A register of which this item is one byte: the register is read through the accessor
        /// (as an item of the same function with no byte index), the value's low byte replaces the
        /// byte at the index (line order, 0 = high byte) and the other byte is written back as read.
        /// </summary>
        private static byte[] GenerateBytesToWriteHalfRegister<T>(T value, IDataItem item, IFlexAccessor accessor, byte? specificByteIndex)
        {
            // Strings keep their encoded bytes; other values go through Convert.ToUInt64, which
            // throws for negative numbers.
            var valueBytes = value is string text
                ? VariableDataConverter.StringToBytes(item, text)
                : BitConverter.GetBytes(Convert.ToUInt64(value));
            var registerItem = new GenericDataItem(new IMetaData[]
            {
                new IdMetaData(item.Id),
                new FunctionCodeMetaData(item.GetValue<FunctionCodeMetaData, byte>()),
                new SubFunctionCodeMetaData(item.GetValue<SubFunctionCodeMetaData, byte?>()),
                new ResponseSizeMetaData(item.GetValue<ResponseSizeMetaData, byte?>()),
                new ResponseHasSubCodeMetaData(item.GetValue<ResponseHasSubCodeMetaData, bool>()),
                new NetworkByteOrderMetaData(item.GetValue<NetworkByteOrderMetaData, bool>())
            });
            // The register is read in host order and written in line order.
            var register = accessor.ReadVariable(registerItem).Reverse().ToArray();
            // A null index falls back to 0. Example: writing 0x1234 at index 1 on a little-endian
            // host uses 0x34, so a register that reads [x, y] after reversal becomes [x, 0x34].
            register[specificByteIndex.GetValueOrDefault()] = valueBytes.FirstOrDefault();
            return register;
        }

        /// <summary>
        /// Converts a value to bytes and then reverses them; strings, byte arrays and byte lists
        /// keep their own bytes, and any other value is converted to a 16-bit integer.
        /// </summary>
        private static byte[] GenerateBytesToWrite<T>(T value, IDataItem item)
        {
            byte[] byteValue;
            try
            {
                switch (value)
                {
                    case string s:
                        byteValue = VariableDataConverter.StringToBytes(item, s);
                        break;
                    case byte[] bytes:
                        byteValue = bytes;
                        break;
                    case List<byte> list:
                        byteValue = list.ToArray();
                        break;
                    default:
                        // Only 16 bits are produced: UInteger items use UInt16 and all other items
                        // use Int16. So 300 gives [0x2C, 0x01] on a little-endian host and [0x01,
                        // 0x2C] after reversal; out-of-range values throw OverflowException.
                        byteValue = item.DataType == DataType.UInteger
                            ? BitConverter.GetBytes(Convert.ToUInt16(value))
                            : BitConverter.GetBytes(Convert.ToInt16(value));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Conversion errors, overflow included, surface as this unsupported-type
                // exception, with the original exception kept as the inner exception.
                throw new Exception($"Data type of {value.GetType()} is not supported when writing to sensor.", ex);
            }

            // MODBUS is big endian
            return byteValue.Reverse().ToArray();
        }
    }
}
