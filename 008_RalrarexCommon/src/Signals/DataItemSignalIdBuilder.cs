using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A data item's signal has the item's id; record members already carry
    /// "&lt;record&gt;_SubIndex&lt;n&gt;".
    /// </summary>
    public class DataItemSignalIdBuilder : ISignalIdBuilder
    {
        public string Build(IDataItem dataItem)
        {
            return dataItem.Id;
        }
    }
}
