using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// A record of a device description, built from its metadata, holding its sub-items.
    /// </summary>
    public class GenericCompositeDataItem : GenericDataItemBase, ICompositeDataItem
    {
        public GenericCompositeDataItem(IEnumerable<IMetaData> metaData) : base(metaData)
        {
        }

        public List<IDataItem> Items { get; private set; } = new List<IDataItem>();

        public void SetChildren(List<IDataItem> items)
        {
            Items = items ?? new List<IDataItem>();
        }
    }
}
