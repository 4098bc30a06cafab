/*
 * Dashboard group that hosts the dashboard selection panel, created in the constructor and
 * assigned through the base Content setter, which conducts and initializes it; Dispose releases
 * the panel before base cleanup.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public sealed class DashboardSelectionGroupViewModel : DashboardGroupViewModelBase
    {
        public DashboardSelectionGroupViewModel(IDashboardManager dashboardManager, IWindowManager windowManager)
            : base(dashboardManager)
        {
            Content = new DashboardSelectionPanelViewModel(dashboardManager, windowManager);
        }

        public override string DisplayName => "Select Dashboard";
        public override int SortingIndex => 1;

        public override void Dispose()
        {
            Content?.Dispose();
            base.Dispose();
        }
    }
}
