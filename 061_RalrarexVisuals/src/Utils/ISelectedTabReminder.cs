/*
 * For a device info string, updates the last selected tab of a tab bar and selects that tab again.
 */
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public interface ISelectedTabReminder
    {
        void SelectLastSelectedTab(string deviceInfo, TabBarViewModel tabBarViewModel);

        void UpdateLastSelectedTab(string deviceInfo, TabBarViewModel tabBarViewModel);
    }
}
