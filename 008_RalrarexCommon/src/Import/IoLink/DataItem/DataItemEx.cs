/*
 * Extension helpers over DataItemBase trees: bound lookups that report no limit, child access for
 * record and composite items, a bit offset taken from record info, and a deep copy that gives the
 * copied children derived IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    public static class DataItemEx
    {
        /// <summary>
        /// Bounds are never known here: the Try methods give null and the other two give the
        /// infinities.
        /// </summary>
        public static double? TryGetMinValue(this DataItemBase di)
        {
            return null;
        }

        public static double? TryGetMaxValue(this DataItemBase di)
        {
            return null;
        }

        public static double GetMinValue(this DataItemBase di)
        {
            return double.NegativeInfinity;
        }

        public static double GetMaxValue(this DataItemBase di)
        {
            return double.PositiveInfinity;
        }

        public static IEnumerable<DataItemBase> EnumSubItems(this DataItemBase di)
        {
            // An item that is not a RecordItem gives null rather than an empty sequence, unlike
            // GetChildren.
            var r = di as RecordItem;
            return r?.Items;
        }

        public static ushort GetBitOffset(this DataItemBase dataItem)
        {
            if (dataItem.RecordInfo != null)
                return dataItem.RecordInfo.BitOffset;

            // We don't have an offset because we don't have record info.
            return 0;
        }

        public static IEnumerable<DataItemBase> GetChildren(this DataItemBase item)
        {
            if (!(item is CompositeItem ci)) return Enumerable.Empty<DataItemBase>();
            return ci.Items;
        }

        public static DataItemBase CloneDeep(this DataItemBase item, string newId = null)
        {
            newId = newId ?? item.Id;

            var newItem = item.Clone();
            newItem.Id = newId;

            // Clone down the tree
            if (!(newItem is CompositeItem ci)) return newItem;

            // Deep clone each item
            ci.Items =
                ci.Items
                    .Select(i => i.Clone())
                    .ToList();

            // now, set the ID(s) to be unique
            foreach (var i in ci.Items)
            {
                // Each copied child needs RecordInfo; for newId "Dev" and SubIndex 3 the ID
                // becomes "Dev_SubIndex3".
                i.Id = $"{newId}_{nameof(i.RecordInfo.SubIndex)}{i.RecordInfo.SubIndex}";
                // Children share the copy's Index and point to the copy as their parent, not to
                // the source.
                i.Index = newItem.Index;
                i.ParentItem = newItem;
            }

            return newItem;
        }
    }
}
