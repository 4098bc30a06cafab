/*
 * Builds sensor variables whose reads and writes go through an ISdlClient, addressed by the data
 * item's index. Create picks the variable class from the item's DataType and pairs it with a
 * VariableHandler of three closures. The first gives a default value, the second fetches bytes by
 * identifier and decodes them with SdlDataConverter, and the third encodes a value and sends it.
 * The closures capture the item and the client, so the client is not called until the variable is
 * read or written. Undefined, Array and Record yield null, and any other unlisted type throws.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Sdl.Devices;
using System;

namespace Ralrarex.Common.Sdl.Devices;

public class SensorVariableFactory
{
    /// <summary>
    /// Shared by all the handlers to trace each decoded read at debug level.
    /// </summary>
    private static readonly ILogger Logger = Logger<SensorVariableFactory>.Create();

    public ISensorVariable Create(IDataItem item, ISdlClient accessor)
    {
        // Example: an item with DataType.UInteger gets a UIntegerSensorVariable whose reads call
        // ReadDataByIdentifier(item.Index) and decode with BytesToUInteger. Callers must handle
        // the null returned for Undefined, Array and Record.
        return item.DataType switch
        {
            DataType.Undefined => null,
            DataType.Boolean => new BooleanSensorVariable(item, CreateBooleanVariableHandler(item, accessor)),
            DataType.Integer => new IntegerSensorVariable(item, CreateIntegerVariableHandler(item, accessor)),
            DataType.UInteger => new UIntegerSensorVariable(item, CreateUIntegerVariableHandler(item, accessor)),
            DataType.Float => new FloatSensorVariable(item, CreateFloatVariableHandler(item, accessor)),
            DataType.Double => new DoubleSensorVariable(item, CreateDoubleVariableHandler(item, accessor)),
            DataType.String => new StringSensorVariable(item, CreateStringVariableHandler(item, accessor)),
            DataType.OctetString => new OctetStringSensorVariable(item, CreateOctetStringVariableHandler(item, accessor)),
            DataType.Array or DataType.Record => null,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    #region Handler

    /// <summary>
    /// Signed integers travel as nullable long. The default is the item's default value passed
    /// through Convert.ToInt64, so a null default becomes 0 and a value that can't be converted
    /// throws.
    /// </summary>
    public VariableHandler<long?> CreateIntegerVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<long?>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToInt64(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToInteger(item, data);
                // The index is logged as four hex digits, so index 16 prints as 0x0010.
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");
                return value;
            },
            writeValueHandler: (long? value) =>
            {
                // A null value sends nothing to the device and raises no error.
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.IntegerToBytes(item, value));
                }
            });
    }

    /// <summary>
    /// Delegates to IDataItemExtensions.GetDefaultValue. Every handler except the octet-string one
    /// converts this object to its own type.
    /// </summary>
    private object GetDefaultValue(IDataItem item)
    {
        return  Ralrarex.Common.Import.DataItem.IDataItemExtensions.GetDefaultValue(item);
    }

    /// <summary>
    /// Octet strings pass through unconverted: reads return the raw bytes from
    /// ReadDataByIdentifier, and writes send the array as given.
    /// </summary>
    public VariableHandler<byte[]> CreateOctetStringVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<byte[]>(
            getDefaultValueHandler: () =>
            {
                // The default is a one-byte array holding zero, not the item's default value, and
                // each call makes a new array.
                return [0];
            },
            readValueHandler: () =>
            {
                return accessor.ReadDataByIdentifier(item.Index);
            },
            writeValueHandler: (byte[] value) =>
            {
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, value);
                }
            });
    }

    /// <summary>
    /// Follows the integer handler's pattern with ulong and the unsigned converters.
    /// Convert.ToUInt64 throws OverflowException on a negative default such as -1.
    /// </summary>
    public VariableHandler<ulong?> CreateUIntegerVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<ulong?>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToUInt64(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToUInteger(item, data);
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");

                return value;
            },
            writeValueHandler: (ulong? value) =>
            {
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.UIntegerToBytes(item, value));
                }
            });
    }

    /// <summary>
    /// Convert.ToBoolean turns a numeric default of 1 into true and 0 into false, and a text
    /// default must read True or False, ignoring case.
    /// </summary>
    public VariableHandler<bool?> CreateBooleanVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<bool?>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToBoolean(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToBoolean(item, data);
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");
                return value;
            },
            writeValueHandler: (bool? value) =>
            {
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.BooleanToBytes(item, value));
                }
            });
    }

    /// <summary>
    /// Convert.ToSingle narrows a double default, so 0.1 becomes the nearest float value.
    /// </summary>
    public VariableHandler<float?> CreateFloatVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<float?>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToSingle(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToFloat(item, data);
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");
                return value;
            },
            writeValueHandler: (float? value) =>
            {
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.FloatToBytes(item, value));
                }
            });
    }

    public VariableHandler<double?> CreateDoubleVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<double?>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToDouble(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToDouble(item, data);
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");
                return value;
            },
            writeValueHandler: (double? value) =>
            {
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.DoubleToBytes(item, value));
                }
            });
    }

    /// <summary>
    /// The default goes through Convert.ToString with the current culture, so a numeric default of
    /// 5 becomes "5".
    /// </summary>
    public VariableHandler<string> CreateStringVariableHandler(IDataItem item, ISdlClient accessor)
    {
        return new VariableHandler<string>(
            getDefaultValueHandler: () =>
            {
                return Convert.ToString(GetDefaultValue(item));
            },
            readValueHandler: () =>
            {
                var data = accessor.ReadDataByIdentifier(item.Index);
                var value = SdlDataConverter.BytesToString(item, data);
                Logger.Debug($"Read index 0x{item.Index:X4}\tvalue={value}");
                return value;
            },
            writeValueHandler: (string value) =>
            {
                // As with the other handlers, a null string is not written.
                if (value != null)
                {
                    accessor.WriteDataByIdentifier(item.Index, SdlDataConverter.StringToBytes(item, value));
                }
            });
    }


    #endregion
}
