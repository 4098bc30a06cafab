/*
 * An observable list of sensor readings that adds or removes a batch of items while raising a
 * single collection-changed event for the whole batch.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.ChartData;

public class RealTimeDataCollection : ObservableCollection<SensorIndicationItem>
{
    /// <summary>
    /// Items go straight into the inner list, so no event fires per item; one Add event then
    /// reports the whole batch at the first new index. With 3 items already present and 2 added,
    /// Count is 5, so the index is 5 - 2 = 3. The argument must also implement the non-generic
    /// IList for the cast to work.
    /// </summary>
    public void AddRange(IList<SensorIndicationItem> items)
    {
        foreach (var item in items)
        {
            Items.Add(item);
        }

        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (System.Collections.IList) items, Items.Count - items.Count));
    }

    public void RemoveRangeAt(int startingIndex, int count)
    {
        var items = new List<SensorIndicationItem>(count);
        // Each pass removes at the same index because later items shift down. With startingIndex 2
        // and count 3, this removes the items first found at 2, 3 and 4. startingIndex + count
        // must not exceed Count.
        for (int i = 0; i < count; i++)
        {
            items.Add(Items[startingIndex]);
            Items.RemoveAt(startingIndex);
        }
        if (count > 0)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (System.Collections.IList)items, startingIndex));
        }
    }
}
