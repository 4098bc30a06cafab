/*
 * A disposable contract that starts tracking over IODD items, registers single items with their
 * context and value editor, and resets.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IChangeTrackerManager : IDisposable
    {
        void AddTrackableItem(IIoddItem ioddItem, ItemContext itemContext, ValueViewModel valueEditor);
        void InitTracking(IEnumerable<IIoddItem> menus);
        void Reset();
    }
}
