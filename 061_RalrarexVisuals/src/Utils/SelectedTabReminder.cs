/*
 * Remembers, for each device info string, the index of the last selected tab and reselects that
 * tab when the device is shown again.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public class SelectedTabReminder : ISelectedTabReminder
    {
        private readonly Dictionary<string, int> _selectedMenuIndex = new Dictionary<string, int>();

        public void SelectLastSelectedTab(string deviceInfo, TabBarViewModel tabBarViewModel)
        {
            // A device with no stored index leaves the current selection unchanged.
            if (!_selectedMenuIndex.TryGetValue(deviceInfo, out var selectedIndex))
            {
                return;
            }

            // A stale index is skipped: a saved index of 3 with only 2 tabs, or a stored -1,
            // selects nothing.
            if (selectedIndex < tabBarViewModel.Tabs.Count && selectedIndex >= 0)
            {
                tabBarViewModel.SelectedTab = tabBarViewModel.Tabs[selectedIndex];
            }
        }

        public void UpdateLastSelectedTab(string deviceInfo, TabBarViewModel tabBarViewModel)
        {
            if (deviceInfo == null)
            {
                return;
            }

            // When SelectedTab is not in Tabs, IndexOf stores -1, which the range check above
            // later ignores.
            _selectedMenuIndex[deviceInfo] = tabBarViewModel.Tabs.IndexOf(tabBarViewModel.SelectedTab);
        }
    }
}
