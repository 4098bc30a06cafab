/*
 * Declares a disposable manager that starts tracking over a set of menu items. It also registers
 * single items together with their item context and value editor, and can reset.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public interface IChangeTrackerManager : IDisposable
    {
        void AddTrackableItem(IItemViewModel ioddItem, ItemContext itemContext, ValueViewModel valueEditor);

        void InitTracking(IEnumerable<IItemViewModel> menus);

        void Reset();
    }
}
