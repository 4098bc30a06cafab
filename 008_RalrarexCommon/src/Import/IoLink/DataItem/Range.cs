using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// The values a numerical item accepts: its single values and value ranges together. A value
    /// is valid when any entry contains it.
    /// </summary>
    public abstract class Range : IRange
    {
        protected Range(List<AbstractValue> ranges)
        {
            Ranges = ranges ?? new List<AbstractValue>();
        }

        public List<AbstractValue> Ranges { get; }

        /// <summary>
        /// Lowest value any entry accepts; null when there are no entries.
        /// </summary>
        public abstract object Min { get; }
        public abstract object Max { get; }

        /// <summary>
        /// True when every entry is a value range (or a single value); a list of both lets the
        /// user type a value besides picking a named one.
        /// </summary>
        public bool AllRanges => Ranges.All(r => r is ValueRange);

        public bool AllValues => Ranges.All(r => r is SingleValueBase);

        public bool IsValid(object value)
        {
            return Ranges.Any(r => r.Contains(value));
        }
    }

    public class UIntegerRange : Range
    {
        public UIntegerRange(List<AbstractValue> ranges) : base(ranges)
        {
        }

        public override object Min => Bounds().Select(b => (ulong?)b.Min).Min();
        public override object Max => Bounds().Select(b => (ulong?)b.Max).Max();

        private IEnumerable<(ulong Min, ulong Max)> Bounds() => Ranges.Select(r => r switch
        {
            UIntegerValueRange range => (range.Min, range.Max),
            UIntegerValueItem item => ((ulong)item.Value, (ulong)item.Value),
            _ => default((ulong, ulong)?)
        }).Where(b => b != null).Select(b => b.Value);
    }

    public class IntegerRange : Range
    {
        public IntegerRange(List<AbstractValue> ranges) : base(ranges)
        {
        }

        public override object Min => Bounds().Select(b => (long?)b.Min).Min();
        public override object Max => Bounds().Select(b => (long?)b.Max).Max();

        private IEnumerable<(long Min, long Max)> Bounds() => Ranges.Select(r => r switch
        {
            IntegerValueRange range => (range.Min, range.Max),
            IntegerValueItem item => ((long)item.Value, (long)item.Value),
            _ => default((long, long)?)
        }).Where(b => b != null).Select(b => b.Value);
    }

    public class FloatRange : Range
    {
        public FloatRange(List<AbstractValue> ranges) : base(ranges)
        {
        }

        public override object Min => Bounds().Select(b => (float?)b.Min).Min();
        public override object Max => Bounds().Select(b => (float?)b.Max).Max();

        private IEnumerable<(float Min, float Max)> Bounds() => Ranges.Select(r => r switch
        {
            FloatValueRange range => (range.Min, range.Max),
            FloatValueItem item => ((float)item.Value, (float)item.Value),
            _ => default((float, float)?)
        }).Where(b => b != null).Select(b => b.Value);
    }

    /// <summary>
    /// Builds the range of a numerical item from the single values and value ranges of its
    /// description. With neither, the item accepts every value its type and bit length can hold.
    /// </summary>
    public static class RangeBuilder
    {
        public static Range Create(NumericalItemBase item)
        {
            var entries = new List<AbstractValue>(item.ValueItems);
            entries.AddRange(item.Ranges);
            var whole = entries.Count == 0;

            switch (item)
            {
                case UIntegerItem _:
                    if (whole)
                    {
                        var (min, max) = RangeHelper.UIntegerValueRangeFromTypeSize(item.BitLength);
                        entries.Add(new UIntegerValueRange(null, min, max));
                    }

                    return new UIntegerRange(entries);
                case IntegerItem _:
                    if (whole)
                    {
                        var (min, max) = RangeHelper.IntegerRangeFromTypeSize(item.BitLength);
                        entries.Add(new IntegerValueRange(null, min, max));
                    }

                    return new IntegerRange(entries);
                default:
                    if (whole)
                    {
                        entries.Add(new FloatValueRange(null, float.MinValue, float.MaxValue));
                    }

                    return new FloatRange(entries);
            }
        }
    }

    /// <summary>
    /// Bounds of integers by their bit length, e.g. 8 bits give -128..127 signed and 0..255
    /// unsigned.
    /// </summary>
    public static class RangeHelper
    {
        public static (long Min, long Max) IntegerRangeFromTypeSize(int bitLength)
        {
            if (bitLength >= 64)
            {
                return (long.MinValue, long.MaxValue);
            }

            var max = (1L << (bitLength - 1)) - 1;
            return (-max - 1, max);
        }

        public static (ulong Min, ulong Max) UIntegerValueRangeFromTypeSize(int bitLength)
        {
            return (0, bitLength >= 64 ? ulong.MaxValue : (1UL << bitLength) - 1);
        }
    }
}
