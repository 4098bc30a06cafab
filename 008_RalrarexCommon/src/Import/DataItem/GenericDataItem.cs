using System.Collections.Generic;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// A single value of a device description, built from its metadata.
    /// </summary>
    public class GenericDataItem : GenericDataItemBase
    {
        public GenericDataItem(IEnumerable<IMetaData> metaData) : base(metaData)
        {
        }
    }
}
