using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// Setters and getters that work on any IDataItem; items that are not DataItemBase are left as
    /// they are.
    /// </summary>
    public static class IDataItemEx
    {
        /// <summary>
        /// Subindex inside the parent record or array, 0 for an item of its own.
        /// </summary>
        public static byte GetSubIndex(this IDataItem item)
        {
            return (item as DataItemBase)?.RecordInfo?.SubIndex ?? 0;
        }

        public static void SetAccessRights(this IDataItem item, Access accessRights)
        {
            if (item is DataItemBase dataItem)
            {
                dataItem.AccessRights = accessRights;
            }
        }

        public static void SetModifiesOtherVariables(this IDataItem item, bool modifiesOtherVariables)
        {
            if (item is DataItemBase dataItem)
            {
                dataItem.ModifiesOtherVariables = modifiesOtherVariables;
            }
        }

        public static void SetDefaultValue(this IDataItem item, string defaultValue)
        {
            if (item is DataItemBase dataItem)
            {
                dataItem.DefaultValue = defaultValue;
            }
        }

        public static bool GetModifiesOtherVariables(this IDataItem item)
        {
            return (item as DataItemBase)?.ModifiesOtherVariables ?? false;
        }

        /// <summary>
        /// The category of the item or, for an item inside a record or array, of its parent.
        /// </summary>
        public static Category GetCategory(this IDataItem item)
        {
            for (var current = item; current != null; current = current.ParentItem)
            {
                if (current is DataItemBase { Category: not Category.Unknown } dataItem)
                {
                    return dataItem.Category;
                }
            }

            return Category.Unknown;
        }

        public static bool IsType(this IDataItem item, DataType dataType)
        {
            return item.DataType == dataType;
        }

        /// <summary>
        /// The bit position inside the parent item's value: the bit offset metadata of the other
        /// descriptions' items (Flex), else the IODD record info; 0 for an item of its own.
        /// </summary>
        public static int GetBitOffset(this IDataItem item)
        {
            var bitOffset = item.GetValue<BitOffsetMetaData, int>();
            return bitOffset == 0 && item is DataItemBase dataItem ? dataItem.GetBitOffset() : bitOffset;
        }
    }
}
