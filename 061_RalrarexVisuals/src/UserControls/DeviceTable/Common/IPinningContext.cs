/*
 * Keeps the pinned item view models. Items are pinned, unpinned and queried one at a time, or all
 * reset together, and ItemsChanged lets listeners react to changes.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IPinningContext
    {
        event EventHandler? ItemsChanged;

        /// <summary>
        ///     Pinned items.
        /// </summary>
        IEnumerable<IItemViewModel> Items { get; }

        void Pin(IItemViewModel item);

        void UnPin(IItemViewModel item);

        bool IsPinned(IItemViewModel item);

        void Reset();
    }
}
