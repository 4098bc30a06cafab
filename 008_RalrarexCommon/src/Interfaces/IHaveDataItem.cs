/*
 * Exposes a read-only IO-Link data item.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Interfaces
{
    public interface IHaveDataItem
    {
        IDataItem Item { get; }
    }
}
