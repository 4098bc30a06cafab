/*
 * Dashboard group that hosts the import/export panel, built in the constructor with the manager,
 * window manager and last-used-paths service it needs. Assigning it through the base Content
 * setter conducts and initializes it, and Dispose releases it before base cleanup.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public sealed class DashboardImportExportGroupViewModel : DashboardGroupViewModelBase
    {
        public DashboardImportExportGroupViewModel(
            IDashboardManager dashboardManager,
            IWindowManager windowManager,
            ILastUsedPathsService lastUsedPathsService)
            : base(dashboardManager)
        {
            Content = new DashboardImportExportPanelViewModel(dashboardManager, windowManager, lastUsedPathsService);
        }

        public override string DisplayName => "Import / Export Dashboard";
        public override int SortingIndex => 2;

        public override void Dispose()
        {
            Content?.Dispose();
            base.Dispose();
        }
    }
}
