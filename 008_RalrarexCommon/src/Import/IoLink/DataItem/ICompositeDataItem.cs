using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink.DataItem;

/// <summary>
/// Composite data item is needed because some items are record items, but contain sub-items. Record item cannot contain subitems. Only Simple data items are allowed.
/// </summary>
public interface ICompositeDataItem: IDataItem
{
    /// <summary>
    /// Items contained by this composite item.
    /// </summary>
    List<IDataItem> Items { get; }
}
