/*
 * Implements the change tracker manager and IDisposable with empty bodies, so adding items,
 * starting tracking, resetting and disposing have no effect.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;
    using System.Collections.Generic;
    using Editors;

    public class NullChangeTrackerManager : IChangeTrackerManager, IDisposable
    {
        public void AddTrackableItem(IIoddItem ioddItem, ItemContext itemContext, ValueViewModel valueEditor)
        {
        }

        public void InitTracking(IEnumerable<IIoddItem> menus)
        {
        }

        public void Reset()
        {
        }

        public void Dispose()
        {
        }
    }
}
