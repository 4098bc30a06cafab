/*
 * Remembers the last selected item of a tabbed IODD view for each device info string and reselects
 * it when that device comes back. SetTabbedIoddVm must run before SetLastSelectedInfoVm, which
 * switches the current device key and restores any remembered item. UpdateLastSelectedInfoVm then
 * records later selections under that key.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public class SelectedItemReminder : ISelectedItemReminder
    {
        private readonly Dictionary<string, IItemViewModel> _selectedMenuIndex =
            new Dictionary<string, IItemViewModel>();

        /// <summary>
        /// The current device key; each update is stored under it.
        /// </summary>
        private string _deviceInfo;
        private TabbedIoddViewModel _tabVm;

        public void SetTabbedIoddVm(TabbedIoddViewModel tabVm)
        {
            _tabVm = tabVm;
        }

        public void SetLastSelectedInfoVm(string deviceInfo)
        {
            _deviceInfo = deviceInfo;

            // Dictionary lookup with a null key throws ArgumentNullException, so deviceInfo must
            // not be null here.
            if (_selectedMenuIndex.TryGetValue(_deviceInfo, out var selectedItem))
            {
                // A menu that does not implement IHaveSelectedItem is left untouched.
                if (_tabVm.SelectedMenu is IHaveSelectedItem selectedMenu)
                {
                    selectedMenu.SelectedItem = selectedItem;
                }
            }
        }

        public void UpdateLastSelectedInfoVm(IItemViewModel dataItem)
        {
            // Selections made before any device key has been set are ignored.
            if (_deviceInfo == null)
            {
                return;
            }

            _selectedMenuIndex[_deviceInfo] = dataItem;
        }
    }
}
