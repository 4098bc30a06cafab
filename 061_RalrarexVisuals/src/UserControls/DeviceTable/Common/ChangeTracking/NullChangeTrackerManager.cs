/*
 * A change tracker manager whose methods all do nothing, for use where visibility-based change
 * tracking is not wanted. Registration, initialisation, reset and dispose have no effect.
 */
using System.Collections;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public class NullChangeTrackerManager : IChangeTrackerManager
    {
        public void AddTrackableItem(IItemViewModel ioddItem, ItemContext itemContext, ValueViewModel valueEditor)
        {
        }

        public void InitTracking(IEnumerable<IItemViewModel> menus)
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
