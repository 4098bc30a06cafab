/*
 * Supplies the context menu entries to show for a single menu item of the device table.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IDeviceTableContextItemProvider
    {
        IEnumerable<ContextMenuItemViewModel> GetContextMenuItems(IMenuItem menuItem);
    }
}
