/*
 * Builds sensor variables for Slim data items, giving each one default, read and write handlers
 * that go through an IFlexAccessor. The item's data type picks the variable class, and simple
 * types are wrapped by the decorator factory. Composite and record items get a
 * CompositeSensorVariable that receives this factory. Strings are decoded by item name: serial
 * number, production date and application tag each have their own format. Writes to sub-items that
 * are not byte-aligned first read the parent byte, then merge in the new bits. Accessor failures
 * are logged and rethrown with the item name in the message.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.Linq;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Import;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using MoreLinq;
using MoreLinq.Extensions;

namespace Ralrarex.Common.Flex.Devices.Slim
{
    public class SensorVariableFactory : IFlexSensorVariableFactory
    {
        private static readonly ILogger Logger = Logger<SensorVariableFactory>.Create();

        private readonly Ralrarex.Common.Flex.Devices.VariableDecorators.FlexSensorVariableDecoratorFactory _decoratorFactory = new Ralrarex.Common.Flex.Devices.VariableDecorators.FlexSensorVariableDecoratorFactory();

        /// <summary>
        /// Undefined items return null with a warning instead of throwing. Unknown data types throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ISensorVariable Create(IDataItem item, IFlexAccessor accessor)
        {
            switch (item.DataType)
            {
                case DataType.Undefined:
                    Logger.Warning("Cannot create sensor variable with undefined type: " + item.Id);
                    return null;
                case DataType.Integer:
                    return _decoratorFactory.Create(new IntegerSensorVariable(item, CreateIntegerVariableHandler(item, accessor)));
                case DataType.UInteger:
                    return _decoratorFactory.Create(new UIntegerSensorVariable(item, CreateUIntegerVariableHandler(item, accessor)));
                case DataType.String:
                    return _decoratorFactory.Create(new StringSensorVariable(item, CreateStringVariableHandler(item, accessor)));
                case DataType.Boolean:
                    return _decoratorFactory.Create(new BooleanSensorVariable(item, CreateBooleanVariableHandler(item, accessor)));
                case DataType.Composite:
                case DataType.Record:
                    // Composite variables are not passed through the decorator factory, and they
                    // must implement ICompositeDataItem.
                    if(item is ICompositeDataItem compositeDataItem)
                        return new CompositeSensorVariable(compositeDataItem, accessor, this);
                    else
                        throw new InvalidOperationException($"Items with {nameof(DataType)} {DataType.Composite} or {DataType.Record} have to implement {nameof(ICompositeDataItem)}");

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A one-byte reply is returned as is, so {0x2A} gives 42. Longer replies go to
        /// BytesToInteger.
        /// </summary>
        public VariableHandler<long?> CreateIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<long?>(
                () => Convert.ToInt64(GetDefaultValue(item)),
                () =>
                {
                    byte[] received = ReadVariableFromItem(accessor, item);
                    return received.Length == 1 ? received[0] : VariableDataConverter.BytesToInteger(item, received);
                },
                (value) =>
                {
                    // A null value writes nothing.
                    if (value.HasValue) WriteVariableFromItem(accessor, item, VariableDataConverter.IntegerToBytes(8, value));
                }
            );
        }

        /// <summary>
        /// Reads work as in the integer handler. Writes for composite children target the parent
        /// item, because the child's bits live inside the parent's byte.
        /// </summary>
        public VariableHandler<ulong?> CreateUIntegerVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<ulong?>(
                () => Convert.ToUInt64(GetDefaultValue(item)),
                () =>
                {
                    byte[] received = ReadVariableFromItem(accessor, item);
                    return received.Length == 1 ? received[0] : VariableDataConverter.BytesToUInteger(item, received);
                },
                (value) =>
                {
                    if (value.HasValue)
                    {
                        IDataItem dataItem = item;
                        if (item.ParentItem is ICompositeDataItem)
                        {
                            dataItem = item.ParentItem;
                        }
                        // The value is converted using the child item, so its bit length decides
                        // whether the parent byte is merged.
                        WriteVariableFromItem(accessor, dataItem, ConvertWriteValue(accessor, item, value));
                    }
                }
            );
        }

        /// <summary>
        /// Reads decode the bytes by item name. Writes spread the string across the combined
        /// sub-items.
        /// </summary>
        public VariableHandler<string> CreateStringVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<string>(
                () => Convert.ToString(GetDefaultValue(item)),
                () =>
                {
                    var received = ReadVariableFromItem(accessor, item);
                    return ConvertCombinedVariable(item, received.ToArray());                        
                },
                (value) =>
                {
                    // ApplicationTag is left-padded to the sub-item count, so "AB" with 4
                    // sub-items becomes "  AB". The read side trims the padding again.
                    var newValue = item.Name.Equals("ApplicationTag", StringComparison.InvariantCulture) ? value.PadLeft(item.GetValue<ItemsToCombineMetaData, List<IDataItem>>().Count()) : value;
                    WriteVariablesFromCombinedItem(accessor, item, newValue);
                }
            );
        }

        /// <summary>
        /// Reads treat any non-zero first byte as true. Writes send 1 or 0, or pass null through
        /// unchanged, and go to the parent for composite children.
        /// </summary>
        public VariableHandler<bool?> CreateBooleanVariableHandler(IDataItem item, IFlexAccessor accessor)
        {
            return new VariableHandler<bool?>(
                () => Convert.ToBoolean(GetDefaultValue(item)),
                () =>
                {
                    var received = ReadVariableFromItem(accessor, item);
                    return BytesToBoolean(item,received);
                },
                (value) =>
                {
                    var dataItem = item;
                    if (item.ParentItem is ICompositeDataItem)
                    {
                        dataItem = item.ParentItem;
                    }

                    ulong? wValue = null;
                    if (value is not null)
                    {
                        wValue = (ulong)(value.Value ? 1 : 0);
                    }
                    WriteVariableFromItem(accessor, dataItem, ConvertWriteValue(accessor, item, wValue));
                }

            );
        }

        protected byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, ulong? value) => ConvertToAsciiBytes(item, value, accessor);
        
        /// <summary>
        /// When the bit length is not a multiple of 8 and a value is given, the parent's current
        /// byte is read and the new bits are merged into it. This keeps neighbouring sub-items in
        /// the same byte unchanged.
        /// </summary>
        private byte[] ConvertToAsciiBytes(IDataItem item, ulong? value, IFlexAccessor accessor)
        {
            // Case: variable bit length is not at byte alignment (i.e. not a multiple of 8) 
            // and value is set

            if (item.BitLength % 8 != 0 && value is not null)
            {
                // Read ioLink composite variable value to prepare for change a portion of the byte
                var readData = this.ReadVariableFromItem(accessor, item.ParentItem);

                // An empty reply aborts the write, so nothing is merged from missing data.
                if (readData.Length == 0)
                {
                    Logger.Warning($"Could not read Variable: {item.Name}\n Stopped write command.");
                    throw new Exception("Device did not respond.");
                }

                // Merge formal composite variable value with updated sub-variable value
                // and then convert it to an appropriate ioLink compliant value

                return CompositeVariableHelper.MergeToCompositeValue(item, value.Value, readData);
            }
            
            // Standard procedure for 8-bit multiple sub-variable
            // and for normal variable (i.e. non-sub-variable)

            return VariableDataConverter.UIntegerToBytes(8, value);
        }

        /// <summary>
        /// Only the first byte is used, so {0x00, 0x01} gives false. An empty array throws.
        /// </summary>
        private bool BytesToBoolean(IDataItem dataItem, byte[] value)
        {
            if(value.Length == 0) 
                throw new Exception("Could not convert empty array to bool");

            return value[0] != 0;
        }

        private string ConvertCombinedVariable(IDataItem item, byte[] data)
        {

            if (item.Name.Equals("SerialNumber", StringComparison.InvariantCulture))
            {
                return ConvertToSerialNumber(data);
            }

            if (item.Name.Equals("ProductionDate", StringComparison.InvariantCulture))
            {
                return ConvertToDate(data);
            }

            if(item.Name.Equals("ApplicationTag", StringComparison.InvariantCulture))
            {
                // Application tag contains a null-terminated, left-padded string. The terminator and the padding are removed.
                return VariableDataConverter.BytesToString(item, data.ToArray(), removeNullTerminator: true).TrimStart();
            }

            // Names without special handling decode as plain strings with the null terminator
            // removed.
            return VariableDataConverter.BytesToString(item, data.ToArray(), removeNullTerminator: true);
        }

        /// <summary>
        /// The original exception is kept as the inner exception, and the new message names the
        /// item.
        /// </summary>
        private byte[] ReadVariableFromItem(IFlexAccessor accessor, IDataItem item)
        {
            try
            {
                return accessor.ReadVariable(item);
            }
            catch (Exception ex)
            {
                var warningMessage = "Could not read Variable: " + item.Name + "\nException: " + ex.Message;
                Logger.Warning(ex, warningMessage);
                throw new Exception(warningMessage, ex);
            }
        }

        private void WriteVariableFromItem(IFlexAccessor accessor, IDataItem item, byte[] data)
        {
            try
            {
                accessor.WriteVariable(item, data);
            }
            catch (Exception ex)
            {
                var warningMessage = "Could not write to Variable: " + item.Name + "\nException: " + ex.Message;
                Logger.Warning(ex, warningMessage);
                throw new Exception(warningMessage, ex);
            }
        }

        private object GetDefaultValue(IDataItem item)
        {
            return item.GetDefaultValue();
        }

        /// <summary>
        /// Writes one byte per sub-item, in order. A short encoding is filled with 0, so two bytes
        /// into four sub-items writes those two bytes, then 0 and 0. A longer encoding is cut at
        /// the sub-item count.
        /// </summary>
        private void WriteVariablesFromCombinedItem(IFlexAccessor accessor, IDataItem item, string data)
        {
            List<IDataItem> combinedItems = item.GetValue<ItemsToCombineMetaData, List<IDataItem>>();
            var dataBytes = VariableDataConverter.StringToBytes(item, data);
            for (int i = 0; i < combinedItems.Count; i++)
            {
                var dataByte =  (byte)(dataBytes.Length <= i ? 0 : dataBytes[i]);
                WriteVariableFromItem(accessor, combinedItems[i], new byte[] {dataByte});
            }
        }


        /// <summary>
        /// The first three bytes form a little-endian number: {0x39, 0x30, 0x00} gives 57 + 48*256
        /// = "12345". Fewer than three bytes logs a warning and returns an empty string.
        /// </summary>
        private static string ConvertToSerialNumber(byte[] data)
        {
            if (data.Length < 3)
            {
                Logger.Warning($"Tried to convert data with length {data.Length} to SerialNumber in Slim device.");
                return string.Empty;
            }

            return Convert.ToString(data[0] + (data[1] * 256) + (data[2] * 65536));
        }

        /// <summary>
        /// The output order is byte 1, byte 0, byte 2 as unpadded decimals, so {5, 12, 23} gives
        /// "12.5.23". Unlike the serial number, short data throws.
        /// </summary>
        private static string ConvertToDate(byte[] data)
        {
            if (data.Length < 3)
            {
                var message = $"Tried to convert data with length {data.Length} to date in Slim device.";
                Logger.Warning(message);
                throw new Exception(message);
            }
            return data[1] + "." + data[0] + "." + data[2];
        }
    }
}
