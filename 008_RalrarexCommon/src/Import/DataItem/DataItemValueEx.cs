using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// What the tables read of a data item's values: its named single values, its text length,
    /// and the entry of a value list (named single values and value ranges) that a value stands
    /// on, as the tables show a value by the name of its entry.
    /// </summary>
    public static class DataItemValueEx
    {
        /// <summary>
        /// The named single values of the item: an IODD item's value list, or the single values
        /// metadata of the other descriptions' items.
        /// </summary>
        public static IEnumerable<ISingleValue> GetSingleValues(this IDataItem item)
        {
            var singleValues = item.GetValue<SingleValuesMetaData, ICollection<SubstituteValue>>();
            if (singleValues != null)
            {
                return singleValues;
            }

            return (item as DataItemBase)?.ValueItems ?? Enumerable.Empty<ISingleValue>();
        }

        /// <summary>
        /// The named single values in the single values metadata of a signal (or another owner of
        /// metadata); none when it has no such metadata.
        /// </summary>
        public static IEnumerable<ISingleValue> GetSingleValues(this IHaveMetaData owner)
        {
            return owner.GetMetaDataValue<SingleValuesMetaData, ICollection<SubstituteValue>>() ?? Enumerable.Empty<ISingleValue>();
        }

        /// <summary>
        /// Length in bytes of a text or octet string item: its string length metadata, else the
        /// fixed length of the IODD item.
        /// </summary>
        public static int GetStringLength(this IDataItem item)
        {
            var length = item.GetValue<StringLengthMetaData, int>();
            if (length > 0)
            {
                return length;
            }

            return item switch
            {
                StringItem stringItem => stringItem.FixedLength,
                OctetStringItem octetStringItem => octetStringItem.FixedLength,
                _ => item.BitLength / 8
            };
        }

        /// <summary>
        /// True when the value lies on the single value or inside the range: a single value of the
        /// same kind matches an equal value (numbers of different types by their amount, texts
        /// exactly), a range a value between its bounds.
        /// </summary>
        public static bool IsMatch(this IAbstractValue abstractValue, object value)
        {
            if (value == null)
            {
                return false;
            }

            if (abstractValue is ISingleValue singleValue)
            {
                if (Equals(singleValue.Value, value))
                {
                    return true;
                }

                if (singleValue.Value.IsNumericValue() && value.IsNumericValue())
                {
                    return singleValue.Value.TryConvert<decimal>(out var entry) && value.TryConvert<decimal>(out var number)
                        ? entry == number
                        : Convert.ToDouble(singleValue.Value, CultureInfo.InvariantCulture) == Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
            }

            return abstractValue is AbstractValue entryOfDescription && entryOfDescription.Contains(value);
        }

        /// <summary>
        /// The first entry the value matches; false (and null) when none does.
        /// </summary>
        public static bool TryFindMatchForValue<TValue>(this IEnumerable<TValue> values, object value, out TValue match)
            where TValue : IAbstractValue
        {
            match = values.FirstOrDefault(v => v.IsMatch(value));
            return match != null;
        }
    }
}
