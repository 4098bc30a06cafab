using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.DataItem
{
    public static class DataItemDynamicEx
    {
        /// <summary>
        /// A dynamic item changes on the device by itself, so its value is read again on each
        /// refresh.
        /// </summary>
        public static bool GetIsDynamic(this DataItemBase item)
        {
            return item.Dynamic;
        }
    }
}
