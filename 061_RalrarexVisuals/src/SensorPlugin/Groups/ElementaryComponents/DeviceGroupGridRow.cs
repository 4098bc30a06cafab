/*
 * Holds one grid row's cells: FillRow copies the given items into ColumnItems between
 * CollectionChangeBegin and CollectionChangeEnd calls.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupGridRow
{
    public RangeObservableCollection<IScreen> ColumnItems { get; } = new RangeObservableCollection<IScreen>();

    public void FillRow(IEnumerable<IScreen> items)
    {
        // Snapshot of the items; FillRow appends to ColumnItems and never clears it.
        var itemArray = items?.ToList();
        ColumnItems.CollectionChangeBegin();
        foreach (var item in itemArray.SaveIterate())
            ColumnItems.Add(item);
        ColumnItems.CollectionChangeEnd();
    }
}
