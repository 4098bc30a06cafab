/*
 * Holds pinned IODD items and offers pin, unpin, a membership query, reset and an ItemsChanged
 * event.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IPinningContext
    {
        event EventHandler ItemsChanged;

        IEnumerable<IIoddItem> Items { get; }
        void Pin(IIoddItem item);
        void UnPin(IIoddItem item);
        bool IsPinned(IIoddItem item);
        void Reset();
    }
}
