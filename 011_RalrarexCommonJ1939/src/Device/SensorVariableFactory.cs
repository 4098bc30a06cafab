/*
 * Builds signed or unsigned integer sensor variables for generic data items, wiring each to a
 * handler whose callbacks convert between an accessor's raw bytes and numbers. Reads take the
 * integer width from the response length (1, 2, 4 or 8 bytes), while writes take it from the
 * item's bit length and encode with BitConverter in the platform's byte order. Other item kinds
 * and data types yield null, and accessor failures are logged, then rethrown wrapped with the item
 * name.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Device;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using IntegerSensorVariable = Ralrarex.Common.Devices.IoLink.Variables.IntegerSensorVariable;
using UIntegerSensorVariable = Ralrarex.Common.Devices.IoLink.Variables.UIntegerSensorVariable;
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Device
{
    public class SensorVariableFactory : ISensorVariableFactory
    {
        private static readonly ILogger Logger = Logger<SensorVariableFactory>.Create();

        /// <summary>
        /// Returns null for null or non-generic items and for any DataType besides Integer and
        /// UInteger; only Undefined gets a warning.
        /// </summary>
        public ISensorVariable? Create(IDataItem? item, IDataItemAccessor accessor)
        {
            // The pattern check also rejects null, so item is non-null past this point.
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
                case DataType.Undefined:
                    Logger.Warning("Cannot create sensor variable with undefined type: " + item.Id);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Signed handler: the default is 0, reads decode by response length, and writes reject
        /// null before encoding.
        /// </summary>
        private VariableHandler<long?> CreateIntegerVariableHandler(IDataItem? item, IDataItemAccessor accessor)
        {
            return new VariableHandler<long?>(
                getDefaultValueHandler: () => 0,
                readValueHandler: () =>
                {
                    var response = ReadVariables(item, accessor).ToArray();

                    switch (response.Length)
                    {
                        case 1:
                            // A single byte is read as signed, so 0xFF gives -1 rather than 255.
                            return unchecked((sbyte)response[0]);
                        case 2:
                            return BitConverter.ToInt16(response, 0);
                        case 4:
                            return BitConverter.ToInt32(response, 0);
                        case 8:
                            return BitConverter.ToInt64(response, 0);
                    }

                    // Any other length throws, including an empty response, so 3 bytes fail even
                    // though they would fit in an Int32.
                    throw new Exception($"Response length {response.Length} not supported!");
                },
                writeValueHandler: (value) =>
                {
                    if (value == null)
                    {
                        throw new Exception("Got no value to write to sensor!");
                    }

                    WriteNumericVariables(item, accessor, value);
                }
            );
        }

        /// <summary>
        /// Unsigned counterpart of the signed handler; a single byte reads as 0 to 255, so 0xFF
        /// gives 255.
        /// </summary>
        private VariableHandler<ulong?> CreateUIntegerVariableHandler(IDataItem? item, IDataItemAccessor accessor)
        {
            return new VariableHandler<ulong?>(
                getDefaultValueHandler: () => 0,
                readValueHandler: () =>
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
                    }

                    throw new Exception($"Response length {response.Length} not supported!");
                },
                writeValueHandler: (value) =>
                {
                    if (value == null)
                    {
                        throw new Exception("Got no value to write to sensor!");
                    }

                    WriteNumericVariables(item, accessor, value);
                }
            );
        }

        /// <summary>
        /// Returns an empty list for a null item, which the decoders then reject as length 0;
        /// accessor errors are logged and rethrown with the item name.
        /// </summary>
        private List<byte> ReadVariables(IDataItem? item, IDataItemAccessor accessor)
        {
            var response = new List<byte>();

            if (item == null)
            {
                return response;
            }

            try
            {
                return accessor.ReadVariable(item).ToList();
            }
            catch (Exception ex)
            {
                var exceptionMessage = "Could not read variable: " + item.Name + "\nException: " + ex.Message;
                Logger.Warning(ex, exceptionMessage);
                throw new Exception(exceptionMessage, ex);
            }
        }

        /// <summary>
        /// For the signed handler the boxed long? is a long, so `value is long` selects signed
        /// encoding, while ulong values take the unsigned path.
        /// </summary>
        private void WriteNumericVariables<T>(IDataItem? item, IDataItemAccessor accessor, T value)
        {
            try
            {
                byte[] rawValue;
                // The bit length only picks a width: 12 bits gives 2 bytes and 33 gives 8.
                if (item.BitLength <= 8)
                {
                    // Values that don't fit the width make Convert throw an OverflowException,
                    // which is wrapped below: 300 into an 8-bit item fails, while -1 becomes 0xFF.
                    rawValue = new[]
                    {
                        value is long ? unchecked((byte)Convert.ToSByte(value)) : Convert.ToByte(value),
                    };
                }
                else if (item.BitLength <= 16)
                {
                    rawValue = value is long ? BitConverter.GetBytes(Convert.ToInt16(value)) : BitConverter.GetBytes(Convert.ToUInt16(value));
                }
                else if (item.BitLength <= 32)
                {
                    rawValue = value is long ? BitConverter.GetBytes(Convert.ToInt32(value)) : BitConverter.GetBytes(Convert.ToUInt32(value));
                }
                else
                {
                    rawValue = value is long ? BitConverter.GetBytes(Convert.ToInt64(value)) : BitConverter.GetBytes(Convert.ToUInt64(value));
                }

                // The byte count written matches the chosen width, not the response length of
                // earlier reads.
                accessor.WriteVariable(item, rawValue);
            }
            catch (Exception ex)
            {
                // Conversion and accessor errors both end up here, logged and rethrown with the
                // item name and the original as inner exception.
                var exceptionMessage = "Could not write numeric variable: " + item.Name + "\nException: " + ex.Message;
                Logger.Warning(ex, exceptionMessage);
                throw new Exception(exceptionMessage, ex);
            }
        }
    }
}
