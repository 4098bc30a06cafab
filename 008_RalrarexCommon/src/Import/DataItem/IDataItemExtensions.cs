using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.DataItem
{
    public static class IDataItemExtensions
    {
        /// <summary>
        /// The default value text of the description (set through IDataItemEx.SetDefaultValue); null
        /// for an item without one or one that is not a DataItemBase.
        /// </summary>
        public static object GetDefaultValue(this IDataItem item)
        {
            return (item as DataItemBase)?.DefaultValue;
        }
    }
}
