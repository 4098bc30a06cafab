/*
 * Builds a lookup from sensor type code to pressure range by reading one embedded data file per
 * supported unit and merging them into one dictionary. GetInstance creates the single shared
 * provider on first use, and its constructor loads all data at that point. GetSensorTypeEntry then
 * only reads the cached dictionary. Each entry is tagged with the unit of the file it came from,
 * and a failure for one unit is logged without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.PressureRange
{
    internal class PressureRangeProvider : IPressureRangeProvider
    {
        /// <summary>
        /// Units are merged in this order, so if one code appears in several files, the entry from
        /// the later unit replaces the earlier one.
        /// </summary>
        private static readonly string[] SupportedUnits =
        {
            "bar",
            "psi",
            "mbar",
            "mH2O",
        };

        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<PressureRangeProvider>.Create();
        private static PressureRangeProvider _instance;
        private readonly Dictionary<string, SensorTypeEntry> _pressureRangeData = new Dictionary<string, SensorTypeEntry>();

        private PressureRangeProvider()
        {
            LoadAllPressureRangeData();
        }

        public SensorTypeEntry GetSensorTypeEntry(string sensorTypeCode)
        {
            // An unknown code returns null, because TryGetValue leaves the out value at its
            // default.
            _pressureRangeData.TryGetValue(sensorTypeCode, out SensorTypeEntry sensorTypeEntry);
            return sensorTypeEntry;
        }

        private void LoadAllPressureRangeData()
        {
            // Load and merge data from all supported units into cache
            foreach (string unit in SupportedUnits)
            {
                try
                {
                    Dictionary<string, SensorTypeEntry> unitData = LoadPressureRangeDataFromResource(unit);
                    if (unitData != null)
                    {
                        // Indexer assignment overwrites instead of adding, so duplicate codes
                        // across units never throw.
                        foreach (var entry in unitData) _pressureRangeData[entry.Key] = entry.Value;
                    }
                }
                catch (Exception ex)
                {
                    // Log error but continue loading other units
                    Logger.Debug($"Failed to load pressure range data for unit '{unit}': {ex.Message}");
                }
            }
        }

        private static Dictionary<string, SensorTypeEntry> LoadPressureRangeDataFromResource(string unit)
        {
            // The unit becomes part of the resource name, so "psi" gives a name ending in
            // SensorTypes_psi.dat.
            string resourcePath = $"Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.PressureRange.Ressources.SensorTypes_{unit}.dat";

            using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
            if (stream == null)
            {
                Logger.Debug($"Resource not found: {resourcePath}");
                // A missing resource yields null, which the caller skips without an error.
                return null;
            }

            using StreamReader reader = new StreamReader(stream);
            return ParsePressureRangeData(reader, unit);
        }

        private static Dictionary<string, SensorTypeEntry> ParsePressureRangeData(StreamReader reader, string unit)
        {
            bool isFirstLine = true;
            Dictionary<string, SensorTypeEntry> pressureRangeData = new Dictionary<string, SensorTypeEntry>();
            while (true)
            {
                string line = reader.ReadLine();
                if (line is null)
                {
                    break;
                }

                // Skip the header line
                if (isFirstLine)
                {
                    isFirstLine = false;
                    continue;
                }

                line = line.Trim();
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // Both ';' and '+' separate fields, and a usable line must give exactly five
                // parts, of which only the first four are read. For example, "A1;0..10;0;10;x"
                // gives code A1, min 0 and max 10.
                string[] lineParts = line.Split(new[] { ';', '+' });
                if (lineParts.Length != 5)
                {
                    // Line is not in the expected format
                    Logger.Debug("Entry parts have not the expected length of 5");
                    continue;
                }

                try
                {
                    // Numbers must use '.' as the decimal separator because InvariantCulture is
                    // used. A value that cannot be parsed throws, and the catch below drops only
                    // that line.
                    SensorTypeEntry entry = new SensorTypeEntry
                    {
                        SensorTypeCode = lineParts[0].Trim(),
                        RangeDescription = lineParts[1].Trim(),
                        Unit = unit,
                        MinValue = Convert.ToDouble(lineParts[2].Trim(), CultureInfo.InvariantCulture),
                        MaxValue = Convert.ToDouble(lineParts[3].Trim(), CultureInfo.InvariantCulture),
                    };

                    // Add entry to dictionary
                    pressureRangeData[entry.SensorTypeCode] = entry;
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex, "Error while parsing line to entry object");
                    continue;
                }
            }

            return pressureRangeData;
        }

        public static PressureRangeProvider GetInstance()
        {
            // The first call triggers the full resource load, and later calls return the same
            // instance and its cached data.
            if (_instance == null)
            {
                _instance = new PressureRangeProvider();
            }

            return _instance;
        }
    }
}
