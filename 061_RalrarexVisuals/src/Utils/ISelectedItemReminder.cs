/*
 * Works on a tabbed IODD view model: it sets a last-selected entry from a device info string and
 * updates it from a selected item view model.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public interface ISelectedItemReminder
    {
        void SetTabbedIoddVm(TabbedIoddViewModel tabVm);

        void SetLastSelectedInfoVm(string deviceInfo);

        void UpdateLastSelectedInfoVm(IItemViewModel dataItem);
    }
}
