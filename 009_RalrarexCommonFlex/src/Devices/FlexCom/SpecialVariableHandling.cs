/*
 * Maps a pair of firmware version and data-item name to a function that turns raw bytes into
 * display text, and HandlingDict lookups pick the interpreter. The serial-number interpreter
 * decodes a production date and a counter into a formatted code. The measurement interpreter
 * returns the bytes as Base64.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    public static class SpecialVariableHandling
    {
        public static Dictionary<(ushort firmwareVersion, string diName), Func<byte[], string>> HandlingDict { get; } = new()
        {
            {
                (7969, "SerialNumber"), InterpretPP20SerialNumber
            },
            {
                (3003, "MeasureData[0-127]"), InterpretMeasurementData
            },
            {
                (3003, "MeasureData[128-255]"), InterpretMeasurementData
            },
            {
                (3001, "MeasureData[0-127]"), InterpretMeasurementData
            },
            {
                (3001, "MeasureData[128-255]"), InterpretMeasurementData
            },
        };

        /// <summary>
        /// Interprets the serial number: the first four bytes hold the date (year, month, day),
        /// the last four bytes hold the serial value.
        /// </summary>
        public static string InterpretPP20SerialNumber(byte[] serialNumberDataItem)
        {
            // Any length other than eight bytes yields an empty string instead of an exception.
            if (serialNumberDataItem.Length != 8)
            {
                return string.Empty;
            }

            // Bytes 0-1 hold the year little-endian, and bytes 2 and 3 hold the month and day. An
            // out-of-range month or day makes the DateTime constructor throw.
            var dateBytes = new byte[2];
            Array.Copy(serialNumberDataItem, 0, dateBytes, 0, 2);
            var year = (int)GetUIntValue(dateBytes);
            var month = (int)GetUIntValue([serialNumberDataItem[2]]);
            var day = (int)GetUIntValue([serialNumberDataItem[3]]);
            var date = new DateTime(year, month, day);

            var serialBytes = new byte[4];
            Array.Copy(serialNumberDataItem, 4, serialBytes, 0, 4);
            // D4 pads the number to at least four digits, so the Substring calls below always
            // succeed: 123456 becomes "1234-56" and 42 becomes "0042-".
            var serialString = GetUIntValue(serialBytes).ToString("D4", CultureInfo.InvariantCulture);

            // Day of week counts Sunday as 0. The week number treats the week containing January 1
            // as week 1, with weeks starting on Sunday.
            int dayOfWeek = (int)CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(date);
            int weekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);

            // Hardcode the remaining parts of the SerialNumber for now.
            var serialNumber = serialString.Substring(0, 4) + "-" + serialString.Substring(4);
            var interpretedString = $"{MapYearToLetter(year)}{weekOfYear}{dayOfWeek}.27.X-{serialNumber}";
            return interpretedString;
        }

        /// <summary>
        /// Just return the base64 encoded string for now.
        /// </summary>
        public static string InterpretMeasurementData(byte[] measurementPoints)
        {
            return Convert.ToBase64String(measurementPoints);
        }

        /// <summary>
        /// Combines the bytes little-endian, so {0xE8, 0x07} gives 0xE8 + 0x07 * 256 = 2024.
        /// </summary>
        private static ulong GetUIntValue(byte[] data)
        {
            ulong result = 0;
            for (int i = 0; i < data.Length; i++)
            {
                var dataShifted = (ulong)data[i] << i * 8;
                result += dataShifted;
            }

            return result;
        }

        /// <summary>
        /// Each start year opens a 20-year window indexed into the 20 letters, so 2024 gives
        /// letters[14] = 'S'. Years before 1970 or from 2050 on return the null character.
        /// </summary>
        private static char MapYearToLetter(int year)
        {
            var startValues = new[] { 1970, 1990, 2010, 2030 };
            var letters = "ABCDEFHJKLMNPRSTUVWX".ToCharArray();
            foreach (var start in startValues)
            {
                if (year >= start && year < start + 20)
                {
                    return letters[year - start];
                }
            }

            return default;
        }
    }
}
