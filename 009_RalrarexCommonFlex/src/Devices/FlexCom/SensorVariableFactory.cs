/*
 * Converts FlexCom variable values between raw bytes and typed values on top of
 * SensorVariableFactoryBase. When strings are read, FirmwareVersion and ProductionDate are rebuilt
 * from their combined sub-items into dotted text, and every other string goes to the base
 * conversion. Writes choose a byte width from the item's bit length, refuse double and byte-array
 * values, and terminate or pad strings according to the item's termination setting before
 * encoding. If building a combined string fails, the failure is logged and an empty string is
 * returned.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    public class SensorVariableFactory : SensorVariableFactoryBase
    {
        private static readonly ILogger Logger = Logging.Logger<SensorVariableFactory>.Create();

        protected override string ConvertStringVariable(IDataItem item, byte[] data)
        {
            if (item.Id.Equals("FirmwareVersion"))
            {
                return BuildFirmwareVersionString(item, data);
            }

            if (item.Id.Equals("ProductionDate"))
            {
                return BuildProductionDateString(item, data);
            }

            return base.ConvertStringVariable(item, data);
        }

        /// <summary>
        /// Chooses the integer width from BitLengthMetaData and returns the BitConverter bytes in
        /// machine byte order; a bit length of 12, for example, selects Int16 and gives two bytes.
        /// Bit lengths above 64 are rejected.
        /// </summary>
        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, long? value)
        {
            if (value is null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            var bitlength = item.GetValue<BitLengthMetaData, int>();
            if (bitlength <= 8)
            {
                // The cast keeps only the low byte, so 300 is written as 44.
                return [(byte)value];
            }
            else if (bitlength <= 16)
            {
                return BitConverter.GetBytes((Int16)value);
            }
            else if (bitlength <= 32)
            {
                return BitConverter.GetBytes((Int32)value);
            }
            else if (bitlength <= 64)
            {
                return BitConverter.GetBytes((Int64)value);
            }
            else
            {
                throw new ArgumentException($"Invalid bitlength {bitlength} for item {item.Id}");
            }
        }

        /// <summary>
        /// Uses the same width selection as the signed overload, with unsigned types.
        /// </summary>
        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, ulong? value)
        {
            if (value is null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            var bitlength = item.GetValue<BitLengthMetaData, int>();
            if (bitlength <= 8)
            {
                return [(byte)value];
            }
            else if (bitlength <= 16)
            {
                return BitConverter.GetBytes((UInt16)value);
            }
            else if (bitlength <= 32)
            {
                return BitConverter.GetBytes((UInt32)value);
            }
            else if (bitlength <= 64)
            {
                return BitConverter.GetBytes((UInt64)value);
            }
            else
            {
                throw new ArgumentException($"Invalid bitlength {bitlength} for item {item.Id}");
            }
        }

        /// <summary>
        /// Always returns four bytes, the single-precision encoding of the value.
        /// </summary>
        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, float? value)
        {
            return BitConverter.GetBytes((float)value);
        }

        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, double? value)
        {
            throw new NotSupportedException("FlexCom does not have variables of type double.");
        }

        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, string value)
        {
            var termination = item.GetValue<StringTerminationMetaData, StringTermination>();
            // With PreFillUpOnly, a string that is empty, or shorter than the item's byte size and
            // not already ending in a zero, gets one terminating zero. Every other termination
            // mode strips trailing zeros instead.
            if (termination == StringTermination.PreFillUpOnly)
            {
                var byteSize = item.BitLength / 8;
                if (value.Length == 0 || (value.Length < byteSize && !value.EndsWith('\0')))
                {
                    // Fill string with terminating zero to cover both the cases
                    // of normal PreFillUp and the LBFx serial number filling.
                    value += "\0";
                }
            }
            else
            {
                value = value.TrimEnd('\0');
            }

            // Rounds the bit length up to whole bytes, so 152 bits give 19. PadRight fills with
            // spaces up to that many characters but never shortens a longer string, so "ABC" under
            // PreFillUpOnly becomes "ABC\0" plus 15 spaces.
            var valueLengthInBytes = (item.BitLength + 7) / 8;
            var writeValue = value.PadRight(valueLengthInBytes, ' ');
            // The encoding comes from the item, so the resulting byte count depends on the
            // encoding as well as the character count.
            var encoding = item.GetStringEncoding();
            return encoding.GetBytes(writeValue);
        }

        protected override byte[] ConvertWriteValue(IFlexAccessor accessor, IDataItem item, byte[] value)
        {
            throw new NotSupportedException("FlexCom does not have variables of type byte array.");
        }

        /// <summary>
        /// Finds the major and minor sub-items by id and uses their positions in the ItemsToCombine
        /// list as byte indexes into data. For example, positions 0 and 1 with data {2, 5} give
        /// "2.5".
        /// </summary>
        private string BuildFirmwareVersionString(IDataItem item, byte[] data)
        {
            List<IDataItem> subItems = item.GetValue<ItemsToCombineMetaData, List<IDataItem>>();
            int majVersionIndex = subItems.IndexOf(subItems.FirstOrDefault(x => x.Id.Equals("FirmwareVersionMajor")));
            int minVersionIndex = subItems.IndexOf(subItems.FirstOrDefault(x => x.Id.Equals("FirmwareVersionMinor")));
            try
            {
                return $"{data[majVersionIndex]}.{data[minVersionIndex]}";
            }
            catch (Exception e)
            {
                // A sub-item that is not found gives index -1, and an index outside data throws.
                // The exception is logged and an empty string is returned.
                Logger.Warning(e, $"Could not convert to firmware version, majVersion: {majVersionIndex}, minVersion: {minVersionIndex}, dataLength: {data.Length}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads day, month and year from byte ranges in data and returns them as "day.month.year".
        /// </summary>
        private string BuildProductionDateString(IDataItem item, byte[] data)
        {
            List<IDataItem> subItems = item.GetValue<ItemsToCombineMetaData, List<IDataItem>>();
            var yearDataItem = subItems.FirstOrDefault(x => x.Id.Equals("ProductionYear"));
            // The year's offset is its position in the sub-item list. The month's offset is the
            // year's byte length, and the day's offset adds the month's byte length; with a 16-bit
            // year and 8-bit month and day, month is at 2 and day at 3.
            var productionYearIndex = subItems.IndexOf(yearDataItem);
            var yearLength = yearDataItem.GetValue<BitLengthMetaData, int>() / 8;

            var monthDataItem = subItems.FirstOrDefault(x => x.Id.Equals("ProductionMonth"));
            var productionMonthIndex = yearLength;
            var monthIndex = monthDataItem.GetValue<BitLengthMetaData, int>() / 8;

            var dayDataItem = subItems.FirstOrDefault(x => x.Id.Equals("ProductionDay"));
            var productionDayIndex = productionMonthIndex + monthIndex;
            var dayLength = dayDataItem.GetValue<BitLengthMetaData, int>() / 8;

            try
            {
                // Copying past the end of data throws; the catch logs the computed offsets and
                // returns an empty string.
                return $"{GetVariableValue(dayDataItem, data, productionDayIndex, dayLength)}." +
                $"{GetVariableValue(monthDataItem, data, productionMonthIndex, monthIndex)}." +
                $"{GetVariableValue(yearDataItem, data, productionYearIndex, yearLength)}";
            }
            catch (Exception e)
            {
                Logger.Warning(e, $"Could not convert to production date , yearIndex: {productionYearIndex}, monthIndex: {productionMonthIndex}, dayIndex: {productionDayIndex}, dataLength: {data.Length}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Copies length bytes starting at startIndex and lets VariableDataConverter turn them into
        /// an unsigned integer using the item's metadata.
        /// </summary>
        private string GetVariableValue(IDataItem dataItem, byte[] data, int startIndex, int length)
        {
            var dataitemBytes = new byte[length];
            Array.Copy(data, startIndex, dataitemBytes, 0, length);
            return VariableDataConverter.BytesToUInteger(dataItem, dataitemBytes).ToString();
        }
    }
}
