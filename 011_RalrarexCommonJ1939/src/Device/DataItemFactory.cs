/*
 * Builds generic data items from two sources: J1939 SPN descriptions whose fields arrive as
 * strings, and DBC signals. Each CreateDataItem fills a list of metadata entries (identity,
 * access, data type, bit length, value table, unit, scaling, range, storage class, descriptions)
 * and wraps it in a GenericDataItem. On the SPN path, ExtractDataTypeAndBitLength must run before
 * the range step, because the range kind is chosen from the DataTypeMetaData it adds. On the
 * signal path, the data type comes from the DBC value type together with whether the factor or
 * offset is fractional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.J1939.Import.Spn;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using DbcParserLib.Model;
using DataType = Ralrarex.Common.Import.DataItem.DataType;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Common.J1939.Device;

public class DataItemFactory : IDataItemFactory
{
    /// <summary>
    /// Bit size used in two places: a floating-point signal longer than this becomes Double instead
    /// of Float, and it is the type size passed to RangeHelper for the default SPN integer bounds.
    /// </summary>
    private const int SpnLength = 32;

    public IDataItem CreateDataItem(SpnDescription spnDescription)
    {
        // An SPN whose Number is not a valid int is rejected with an ArgumentException naming the
        // SPN.
        if (!int.TryParse(spnDescription.Number, out var index))
        {
            throw new ArgumentException(
                "Could not parse index of Spn description: " + spnDescription.Name);
        }

        // Only the exact string "1" in LevelWrite gives read-write access; any other value,
        // including "0", gives read-only.
        var metaDataList = new List<IMetaData>
        {
            new IdMetaData(spnDescription.Name),
            new IndexMetaData(index),
            new NameMetaData(spnDescription.Name),
            spnDescription.LevelWrite.Equals("1")
                ? new AccessMetaData(Access.ReadWrite)
                : new AccessMetaData(Access.ReadOnly)
        };

        // Adds DataTypeMetaData and BitLengthMetaData only when the type string parses; the range
        // step further down looks up that data type.
        ExtractDataTypeAndBitLength(spnDescription, metaDataList);

        // variable value
        if (!spnDescription.ValueList.IsNullOrEmpty())
        {
            var valueList = ParseValueList(spnDescription.ValueList);

            var valueTable = new List<SubstituteValue>();
            // Each entry's text is prefixed with its key, e.g. "0:Off 1:On" gives ("0", "0 Off")
            // and ("1", "1 On").
            valueTable.AddRange(valueList.Select<KeyValuePair<string, string>, SubstituteValue>(state => new(state.Key, state.Key + " " + state.Value)));
            metaDataList.Add(new SingleValuesMetaData(valueTable));
        }

        if (!spnDescription.FormatString.IsNullOrEmpty())
        {
            var unit = Utils.Unit.None;
            // The unit is picked by substring in the order "%%", "mm", "ms", and the first hit
            // wins. "%%" is the printf escape for a literal percent sign.
            if (spnDescription.FormatString.Contains("%%"))
            {
                unit = Utils.Unit.VoltagePercent;
            }
            else if (spnDescription.FormatString.Contains("mm"))
            {
                unit = Utils.Unit.Millimeter;
            }
            else if (spnDescription.FormatString.Contains("ms"))
            {
                unit = Utils.Unit.Millisecond;
            }

            if (spnDescription.FormatString.StartsWith("%d"))
            {
                // Only a leading "%d" or "0x" chooses a display format; any other format string
                // adds none.
                metaDataList.Add(new DisplayFormatsMetaData(new DisplayFormat(DisplayFormatType.Number)));
            }
            else if (spnDescription.FormatString.StartsWith("0x"))
            {
                metaDataList.Add(new DisplayFormatsMetaData(new DisplayFormat(DisplayFormatType.Hex)));
            }

            // Unit metadata is added for every non-empty format string, even when no unit was
            // recognised and the unit stays None.
            metaDataList.Add(new UnitMetaData(
                new CustomUnit(unit: null, scaling: 1, description: unit.GetDescription(), title: unit.GetTitle())));
        }

        // convert to decimal
        var scaling = decimal.TryParse(spnDescription.Scaling, out var scalingDecimal) ? scalingDecimal : decimal.One;
        // A scaling or offset string that is missing or does not parse falls back to 1 and 0,
        // which then suppresses the scaling metadata below.
        var offset = decimal.TryParse(spnDescription.Offset, out var offsetDecimal) ? offsetDecimal : decimal.Zero;

        // Scaling is optional, so only add it if the values are different to code converter defaults.
        if (scaling != 1.0m || offset != 0.0m)
        {
            metaDataList.Add(new ScalingMetaData(new Scaling(scaling, offset)));
        }

        // Range
        if (!spnDescription.LimitHigh.IsNullOrEmpty() && !spnDescription.LimitLow.IsNullOrEmpty())
        {
            // Of the types ExtractDataTypeAndBitLength can set, only Integer and UInteger produce
            // a range; Boolean and an unset type add none.
            var dataTypeMetaData =
                metaDataList.OfType<DataTypeMetaData>().FirstOrDefault();
            if (ProcessRange(spnDescription, dataTypeMetaData.Value) is { } range)
            {
                metaDataList.Add(new RangeMetaData(new RangeAdapter(range)));
            }
        }

        // Storage class is always added; an unknown memory-type code maps to Undefined.
        metaDataList.Add(ConvertStorageClass(spnDescription.MemoryType));

        if (!string.IsNullOrEmpty(spnDescription.Description))
        {
            // "$$$" marks line breaks in the source text and becomes CRLF.
            var formattedDescription = spnDescription.Description.Replace("$$$", "\r\n");
            metaDataList.Add(new DescriptionMetaData(formattedDescription));
        }

        if (!string.IsNullOrEmpty(spnDescription.DescriptionLong))
        {
            var longDescription = spnDescription.DescriptionLong.Replace("$$$", "\r\n");
            metaDataList.Add(new LongDescriptionMetaData(longDescription));
        }

        if (!spnDescription.SetValue.IsNullOrEmpty())
        {
            metaDataList.Add(new ResetValuesMetaData(spnDescription.SetValue));
        }

        var dataItem = new GenericDataItem(metaDataList);

        // Override DataItem level description if LongDescription exists
        if (!string.IsNullOrEmpty(spnDescription.DescriptionLong))
        {
            var description = spnDescription.DescriptionLong.Replace("$$$", "\r\n");
            dataItem.Description = description;
        }

        return dataItem;
    }

    public IDataItem CreateDataItem(Signal signal)
    {
        var metaDataList = new List<IMetaData>
        {
            new IdMetaData(signal.Name),
            new IndexMetaData((int)signal.Parent.ID), // only usable for custom index, no module
            new MessageNameMetadata(signal.Parent.Name),
            new NameMetaData(signal.Name),
            new AccessMetaData(Access.Constant),
            new BitLengthMetaData(signal.Length)
        };

        // DBC value-table entries are copied unchanged, without the key prefix used on the SPN
        // path.
        if (signal.ValueTableMap is not null)
        {
            List<SubstituteValue> valueTable = new();
            foreach (var pair in signal.ValueTableMap)
            {
                valueTable.Add(new SubstituteValue(pair.Key, pair.Value));
            }

            SingleValuesMetaData svmd = new(valueTable);
            metaDataList.Add(svmd);
        }

        // Signed and Unsigned become Float (or Double above 32 bits) when the factor or offset is
        // fractional. Otherwise Signed becomes Integer, and Unsigned becomes Integer when scaling
        // can make it negative, or UInteger when it cannot. Example: unsigned, factor 1, offset
        // -40, minimum 0 gives Integer. Any other value type adds no data type.
        switch (signal.ValueType)
        {
            case DbcValueType.Signed:
                metaDataList.Add(IsSignalFloatingPoint(signal)
                    ? signal.Length > SpnLength
                        ? new DataTypeMetaData(DataType.Double)
                        : new DataTypeMetaData(DataType.Float)
                    : new DataTypeMetaData(DataType.Integer));
                break;
            case DbcValueType.Unsigned:
                if (IsSignalFloatingPoint(signal))
                {
                    metaDataList.Add(signal.Length > SpnLength
                        ? new DataTypeMetaData(DataType.Double)
                        : new DataTypeMetaData(DataType.Float));
                }
                else if (IsSignalSignedValue(signal))
                {
                    metaDataList.Add(new DataTypeMetaData(DataType.Integer));
                }
                else
                {
                    metaDataList.Add(new DataTypeMetaData(DataType.UInteger));
                }
                break;
            case DbcValueType.IEEEDouble:
                metaDataList.Add(new DataTypeMetaData(DataType.Double));
                break;
            case DbcValueType.IEEEFloat:
                metaDataList.Add(new DataTypeMetaData(DataType.Float));
                break;
        }

        metaDataList.Add(new DescriptionMetaData(signal.Comment));

        metaDataList.Add(MapUnit(signal));

        // Scaling is added only when it differs from the identity (factor 1, offset 0); the double
        // values are converted to decimal.
        if (signal.Factor.NotEqual(1) || signal.Offset.NotEqual(0))
        {
            metaDataList.Add(new ScalingMetaData(new Scaling((decimal)signal.Factor,
                (decimal)signal.Offset)));
        }

        // The range comes from the signal's minimum and maximum, cast to the value type's numeric
        // kind; IEEEDouble and other types get no range.
        var range = ProcessRange(signal);
        if (range is not null)
        {
            metaDataList.Add(new RangeMetaData(new RangeAdapter(range)));
        }

        return new GenericDataItem(metaDataList);
    }

    /// <summary>
    /// Maps the SPN memory-type code to a storage class; matching is exact and case-sensitive.
    /// </summary>
    private IMetaData ConvertStorageClass(string memoryType) => memoryType switch
    {
        "V" => new StorageClassMetaData(StorageClass.Volatile),
        "NVC" => new StorageClassMetaData(StorageClass.NonVolatile),
        "NVR" => new StorageClassMetaData(StorageClass.NonVolatileReset),
        "NVB" => new StorageClassMetaData(StorageClass.NonVolatileBuffered),
        _ => new StorageClassMetaData(StorageClass.Undefined)
    };

    /// <summary>
    /// Expects letters followed by digits, e.g. "U16" gives UInteger with 16 bits and "ENUMS8"
    /// gives Integer with 8 bits. With zero or several matches nothing is added. An unrecognised
    /// prefix such as "F32" adds only the bit length.
    /// </summary>
    private void ExtractDataTypeAndBitLength(SpnDescription spnDescription, List<IMetaData> metaDataList)
    {
        var matches = Regex.Matches(spnDescription.DataType, @"(?<type>[a-zA-Z]+)(?<size>\d+)");

        if (matches.Count == 1)
        {
            if (matches[0].Groups["type"].Value == "U" || matches[0].Groups["type"].Value == "ENUMU")
            {
                metaDataList.Add(new DataTypeMetaData(DataType.UInteger));
            }
            else if (matches[0].Groups["type"].Value == "S" || matches[0].Groups["type"].Value == "ENUMS")
            {
                metaDataList.Add(new DataTypeMetaData(DataType.Integer));
            }
            else if (matches[0].Groups["type"].Value == "BOOL")
            {
                metaDataList.Add(new DataTypeMetaData(DataType.Boolean));
            }

            metaDataList.Add(new BitLengthMetaData(int.Parse(matches[0].Groups["size"].Value)));
        }
    }

    /// <summary>
    /// Splits "n:name" pairs into a dictionary of number to trimmed name. The count of "digits:"
    /// tokens bounds the loop. A repeated number makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private Dictionary<string, string> ParseValueList(string valueList)
    {
        var result = new Dictionary<string, string>();

        var counterValues = Regex.Matches(valueList, @"\d+:").Count;

        while (counterValues-- > 0)
        {
            // The trailing group consumes the next entry's "n:", so successive Matches results
            // would skip entries. Instead, only the first match is taken each time, and the string
            // is then cut so it starts at that entry's name. Example: "0:Off 1:On" yields 0→"Off",
            // then the string becomes "Off 1:On" and yields 1→"On".
            var matchValueList = Regex.Matches(valueList, @"(?<value>\d+):(?<name>.*?)(\d+:|\s*$)");

            if (matchValueList.Count > 0)
            {
                result.Add(matchValueList[0].Groups["value"].Value, matchValueList[0].Groups["name"].Value.Trim());

                valueList = valueList.Substring(valueList.IndexOf(matchValueList[0].Groups["name"].Value,
                    StringComparison.Ordinal));
            }
            else
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts the DBC minimum and maximum into a single "Default" range of the matching numeric
    /// kind; the casts truncate fractional limits.
    /// </summary>
    private Range ProcessRange(Signal signal)
    {
        switch (signal.ValueType)
        {
            case DbcValueType.Signed:
                return new IntegerRange(new List<AbstractValue>()
                {
                    new IntegerValueRange("Default", (long)signal.Minimum, (long)signal.Maximum)
                });
            case DbcValueType.Unsigned:
                return new UIntegerRange(new List<AbstractValue>()
                {
                    new UIntegerValueRange("Default", (ulong)signal.Minimum, (ulong)signal.Maximum)
                });
            case DbcValueType.IEEEFloat:
                return new FloatRange(new List<AbstractValue>()
                {
                    new FloatValueRange("Default", (float)signal.Minimum, (float)signal.Maximum)
                });
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps exact DBC unit strings to known units, with None for anything else. The custom unit's
    /// scaling is the signal's factor.
    /// </summary>
    private static UnitMetaData MapUnit(Signal signal)
    {
        Utils.Unit unit = Utils.Unit.None;
        switch (signal.Unit)
        {
            case "mm":
                unit = Utils.Unit.Millimeter;
                break;
            case "%":
                unit = Utils.Unit.VoltagePercent;
                break;
            case "m/s":
                unit = Utils.Unit.MeterPerSquareSecond;
                break;
            case "mm/s":
                unit = Utils.Unit.MilliMeterPerSquareSecond;
                break;
            case "ms":
                unit = Utils.Unit.Millisecond;
                break;
        }

        return new UnitMetaData(
            new CustomUnit(unit: null, signal.Factor, unit.GetDescription(), unit.GetTitle()));
    }

    /// <summary>
    /// True when the factor or offset has a fractional part above 1e-6. Because Math.Floor rounds
    /// toward negative infinity, a factor of -0.5 also counts as fractional, since -0.5 - (-1) =
    /// 0.5.
    /// </summary>
    private static bool IsSignalFloatingPoint(Signal signal) => Math.Abs(signal.Factor - Math.Floor(signal.Factor)) >
        1e-06 || Math.Abs(signal.Offset - Math.Floor(signal.Offset)) > 1e-06;

    /// <summary>
    /// Builds an SPN range for integer types only. A limit that does not parse falls back to the
    /// 32-bit bound from RangeHelper, e.g. LimitLow "n/a" uses the helper's lower value. The caller
    /// only calls this when both limits are non-empty.
    /// </summary>
    private static Range ProcessRange(SpnDescription spnDescription, DataType spnType)
    {
        switch (spnType)
        {
            case DataType.Integer:
                var (lowerIntValue, upperIntValue) = RangeHelper.IntegerRangeFromTypeSize(SpnLength);

                var minLowerIntLimit = 0L;
                var minUpperIntLimit = 0L;

                if (!spnDescription.LimitLow.IsNullOrEmpty() && !long.TryParse(spnDescription.LimitLow, out minLowerIntLimit))
                {
                    minLowerIntLimit = lowerIntValue;
                }

                if (!spnDescription.LimitHigh.IsNullOrEmpty() && !long.TryParse(spnDescription.LimitHigh, out minUpperIntLimit))
                {
                    minUpperIntLimit = upperIntValue;
                }

                return new IntegerRange(new List<AbstractValue>()
                {
                    new IntegerValueRange("Default", minLowerIntLimit, minUpperIntLimit)
                });
            case DataType.UInteger:
                var (lowerUIntValue, upperUIntValue) = RangeHelper.UIntegerValueRangeFromTypeSize(SpnLength);

                var minLowerUIntLimit = 0UL;
                var minUpperUIntLimit = 0UL;

                if (!spnDescription.LimitLow.IsNullOrEmpty() && !ulong.TryParse(spnDescription.LimitLow, out minLowerUIntLimit))
                {
                    minLowerUIntLimit = lowerUIntValue;
                }

                if (!spnDescription.LimitHigh.IsNullOrEmpty() && !ulong.TryParse(spnDescription.LimitHigh, out minUpperUIntLimit))
                {
                    minUpperUIntLimit = upperUIntValue;
                }

                return new UIntegerRange(new List<AbstractValue>()
                {
                    new UIntegerValueRange("Default", minLowerUIntLimit, minUpperUIntLimit)
                });
            default:
                return null;
        }
    }

    private static bool IsSignalSensorStatus(Signal signal) => signal.Name.Contains("Sensor") && signal.Name.Contains("Status");

    /// <summary>
    /// True when the factor is negative, or when the offset is negative and drives the minimum
    /// below zero. Example: offset -40, minimum 0 gives -40 &lt; 0, so true.
    /// </summary>
    private static bool IsSignalSignedValue(Signal signal) => (signal.Offset < 0 && ((signal.Minimum + signal.Offset) < 0)) || signal.Factor < 0;
}
