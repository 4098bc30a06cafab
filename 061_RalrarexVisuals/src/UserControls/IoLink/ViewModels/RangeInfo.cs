/*
 * Describes the valid range of a data item for display. The static Create picks a subclass by item
 * type, and numeric items go through the Range overload. That overload chooses a simple min/max
 * range or a float, integer or unsigned complex range. The protected helpers turn range bounds and
 * single values into display strings or sortable objects, and throw ArgumentException for any
 * other type. Scaling applies to bounds only when a handler is given; single values are formatted
 * unscaled.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;
    using System.Linq;

    using Ralrarex.Common.Import.IoLink.DataItem;
    using Ralrarex.Common.Utils;
    using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

    public abstract class RangeInfo
    {
        /// <summary>
        /// Dispatch is by runtime type. A null item matches no type pattern and falls to the
        /// default case, giving UnknownRangeInfo.
        /// </summary>
        public static RangeInfo Create(IDataItem dataItem, Editors.ScalingHandler scalingHandler)
        {
            switch (dataItem)
            {
                case NumericalItemBase nib:
                    return Create(nib.Range, scalingHandler);
                case StringItem stringItem:
                    return new StringRangeInfo(stringItem.FixedLength, stringItem.Encoding);
                case OctetStringItem octetStringItem:
                    return new OctetStringRangeInfo(octetStringItem.FixedLength);
                default:
                    return new UnknownRangeInfo();
            }
        }

        public static RangeInfo Create(Range range, Editors.ScalingHandler scalingHandler)
        {
            // Only a range with exactly one element that is a ValueRange gets a plain min/max. A
            // single discrete value falls through to the complex cases, and an empty list matches
            // nothing and ends as UnknownRangeInfo.
            if (range.Ranges.Count == 1)
            {
                if (range.Ranges[0] is ValueRange value)
                {
                    return new SimpleRangeInfo(value, scalingHandler);
                }
            }

            // Float is tested before integer, and integer before unsigned, so any float element
            // decides the kind. For example, an IntegerValueRange together with a FloatValueItem
            // gives FloatComplexRangeInfo.
            if (range.Ranges.Any(r => r is FloatValueRange) || range.Ranges.Any(r => r is FloatValueItem))
            {
                return new FloatComplexRangeInfo(range.Ranges, scalingHandler);
            }

            if (range.Ranges.Any(r => r is IntegerValueRange) || range.Ranges.Any(r => r is IntegerValueItem))
            {
                return new IntegerComplexRangeInfo(range.Ranges, scalingHandler);
            }

            if (range.Ranges.Any(r => r is UIntegerValueRange) || range.Ranges.Any(r => r is UIntegerValueItem))
            {
                return new UIntegerComplexRangeInfo(range.Ranges, scalingHandler);
            }

            return new UnknownRangeInfo();
        }

        /// <summary>
        /// Returns the lower bound of a range boxed in its own numeric type; any other range type
        /// throws ArgumentException.
        /// </summary>
        protected static object GetSortableValue(ValueRange range)
        {
            switch (range)
            {
                case FloatValueRange floatRange:
                    return floatRange.Min;
                case IntegerValueRange integerRange:
                    return integerRange.Min;
                case UIntegerValueRange uintegerRange:
                    return uintegerRange.Min;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Returns the single value itself, boxed in its own numeric type; any other value type
        /// throws ArgumentException.
        /// </summary>
        protected static object GetSortableValue(Common.Import.DataItem.ISingleValue value)
        {
            switch (value)
            {
                case FloatValueItem floatValue:
                    return floatValue.Value;
                case IntegerValueItem integerValue:
                    return integerValue.Value;
                case UIntegerValueItem uintegerValue:
                    return uintegerValue.Value;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// An infinite float bound becomes an empty string. For example, a Min of negative infinity
        /// shows as blank. With a handler, the scaled value is formatted. With a null handler, the
        /// ?. chain yields null and ?? falls back to the raw Min. Integer and unsigned bounds have
        /// no infinity case.
        /// </summary>
        protected static string GetMinimum(ValueRange range, Editors.ScalingHandler scalingHandler)
        {
            switch (range)
            {
                case FloatValueRange floatRange:
                    return float.IsInfinity(floatRange.Min)
                               ? string.Empty
                               : scalingHandler?.ScaleForDisplay(floatRange.Min)
                                                .ToNumberString()
                                 ?? floatRange.Min.ToNumberString();
                case IntegerValueRange integerRange:
                    return scalingHandler?.ScaleForDisplay(integerRange.Min)
                                         .ToNumberString()
                                 ?? integerRange.Min.ToNumberString();
                case UIntegerValueRange uintegerRange:
                    return scalingHandler?.ScaleForDisplay(uintegerRange.Min)
                                         .ToNumberString()
                                 ?? uintegerRange.Min.ToNumberString();
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Mirrors GetMinimum using Max, so a positive-infinity float maximum becomes an empty
        /// string.
        /// </summary>
        protected static string GetMaximum(ValueRange range, Editors.ScalingHandler scalingHandler)
        {
            switch (range)
            {
                case FloatValueRange floatRange:
                    return float.IsInfinity(floatRange.Max)
                               ? string.Empty
                               : scalingHandler?.ScaleForDisplay(floatRange.Max)
                                                .ToNumberString()
                                 ?? floatRange.Max.ToNumberString();
                case IntegerValueRange integerRange:
                    return scalingHandler?.ScaleForDisplay(integerRange.Max)
                                         .ToNumberString()
                                 ?? integerRange.Max.ToNumberString();
                case UIntegerValueRange uintegerRange:
                    return scalingHandler?.ScaleForDisplay(uintegerRange.Max)
                                         .ToNumberString()
                                 ?? uintegerRange.Max.ToNumberString();
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Formats the raw value with no scaling handler, unlike the bound helpers.
        /// </summary>
        protected static string GetValue(Common.Import.DataItem.ISingleValue value)
        {
            switch (value)
            {
                case FloatValueItem floatValue:
                    return floatValue.Value.ToNumberString();
                case IntegerValueItem integerValue:
                    return integerValue.Value.ToNumberString();
                case UIntegerValueItem uintegerValue:
                    return uintegerValue.Value.ToNumberString();
                default:
                    throw new ArgumentException();
            }
        }
    }

    /// <summary>
    /// Both bounds are computed once, in the constructor. A ValueRange that is not float, integer
    /// or unsigned throws ArgumentException here, and either bound may be empty when a float side
    /// is infinite.
    /// </summary>
    public class SimpleRangeInfo : RangeInfo
    {
        public SimpleRangeInfo(ValueRange valueRange, Editors.ScalingHandler scalingHandler)
        {
            Min = GetMinimum(valueRange, scalingHandler);
            Max = GetMaximum(valueRange, scalingHandler);
        }

        public string Min { get; }

        public string Max { get; }
    }

    /// <summary>
    /// Holds the fixed length and encoding copied from a string item by RangeInfo.Create.
    /// </summary>
    public class StringRangeInfo : RangeInfo
    {
        public StringRangeInfo(int stringItemFixedLength, StringItem.EncodingEnum stringItemEncoding)
        {
            Length = stringItemFixedLength;
            Encoding = stringItemEncoding;
        }

        public int Length { get; }

        public StringItem.EncodingEnum Encoding { get; }
    }
}
