/*
 * One grid row whose column items are filled in a single batch from a list of screens.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public class DeviceGroupGridRow
    {
        public RangeObservableCollection<IScreen> ColumnItems { get; } = new RangeObservableCollection<IScreen>();

        public void FillRow(IEnumerable<IScreen> items)
        {
            var items2 = items?.ToList();

            // The adds are bracketed by CollectionChangeBegin and CollectionChangeEnd so the whole
            // row is filled as one change.
            ColumnItems.CollectionChangeBegin();

            foreach (var i in items2.SaveIterate())
            {
                ColumnItems.Add(i);
            }

            ColumnItems.CollectionChangeEnd();
        }
    }
}
