using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    /// <summary>
    /// Turns menu items into table view models, optionally reading whole records at once.
    /// </summary>
    public interface ITableItemFactory
    {
        /// <summary>
        /// Create view models for the table. A given view model could itself map to multiple
        /// <see cref="IMenuItem"/>s. In that case, the parent of the <see cref="IMenuItem"/>s
        /// is the new view-model.
        /// </summary>
        IEnumerable<IItemViewModel> Create(IMenuItem menuItem,
                                           IItemViewModel? parent = null);
        
        /// <summary>
        /// Whether we support optimized record read for the given menu item.
        /// If so, return a Func that does reading of multiple parameters (of the menu item) at once.
        /// Else, return null.
        /// </summary>
        bool TryCreateOptimizedRecordRead(IMenuItem menuItem, out Func<Task>? optimizedRecordReadFunc);
    }
}
