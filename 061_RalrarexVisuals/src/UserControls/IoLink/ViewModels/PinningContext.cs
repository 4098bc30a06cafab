/*
 * Keeps an ordered list of pinned tree items without duplicates and raises ItemsChanged after pins
 * and unpins. Pin ignores an item already present, so no event fires for it. UnPin raises the
 * event even when the item was not pinned. Reset and Dispose clear the list without raising the
 * event, so subscribers are not told.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PinningContext : IPinningContext, IDisposable
    {
        private readonly List<IIoddItem> _pinnedItems = new List<IIoddItem>();

        public event EventHandler ItemsChanged;

        public IEnumerable<IIoddItem> Items => _pinnedItems;

        public void Dispose()
        {
            Reset();
        }

        public void Reset()
        {
            _pinnedItems.Clear();
        }

        public void Pin(IIoddItem item)
        {
            if (IsPinned(item))
            {
                return;
            }

            _pinnedItems.Add(item);
            OnItemsChanged();
        }

        public void UnPin(IIoddItem item)
        {
            // It is no problem if there is nothing to remove
            _pinnedItems.Remove(item);
            OnItemsChanged();
        }

        public bool IsPinned(IIoddItem item)
        {
            // Membership uses List.Contains, so it depends on the items' Equals.
            return _pinnedItems.Contains(item);
        }

        protected virtual void OnItemsChanged()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
