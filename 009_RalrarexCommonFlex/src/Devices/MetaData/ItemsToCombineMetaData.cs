/*
 * Lists the items whose registers form one combined variable; the ModBus factory reads them in
 * list order, concatenating their bytes, and writes one register per listed item.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class ItemsToCombineMetaData : IMetaData<List<IDataItem>>
    {
        public ItemsToCombineMetaData(List<IDataItem> items)
        {
            Value = items;
        }

        #region Implementation of IMetaData<out List<IDataItem>>

        /// <inheritdoc />
        public List<IDataItem> Value { get; }

        #endregion
    }
}
