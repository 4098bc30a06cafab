using Ralrarex.Common.Import.DataItem;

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
    }
}
