/*
 * Tracks pinned item view models in insertion order and raises ItemsChanged on each Pin or UnPin.
 * Pin ignores an item that is already pinned, so Pin never adds duplicates.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink;

public class PinningContext : IPinningContext
{
    private readonly List<IItemViewModel> _pinnedItems = [];

    public event EventHandler? ItemsChanged;

    public IEnumerable<IItemViewModel> Items => _pinnedItems;

    public void Dispose()
    {
        Reset();
    }

    /// <summary>
    /// Clears the list without raising ItemsChanged, so listeners are not told. Dispose relies on
    /// this.
    /// </summary>
    public void Reset()
    {
        _pinnedItems.Clear();
    }

    public void Pin(IItemViewModel item)
    {
        if (IsPinned(item))
        {
            return;
        }

        _pinnedItems.Add(item);

        OnItemsChanged();
    }

    /// <summary>
    /// Raises ItemsChanged even when the item was not pinned and nothing was removed.
    /// </summary>
    public void UnPin(IItemViewModel item)
    {
        _pinnedItems.Remove(item);

        OnItemsChanged();
    }

    public bool IsPinned(IItemViewModel item)
    {
        return _pinnedItems.Contains(item);
    }

    protected virtual void OnItemsChanged()
    {
        ItemsChanged?.Invoke(this, EventArgs.Empty);
    }
}
