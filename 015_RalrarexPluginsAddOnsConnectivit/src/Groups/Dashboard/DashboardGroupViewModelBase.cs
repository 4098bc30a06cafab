/*
 * Base for dashboard groups that wrap one panel view model, shown next to a sensor dashboard
 * document. The panel is conducted by this group and initialized when assigned. The panel also
 * receives the selected sensor and each change of the current dashboard from the dashboard
 * manager.
 */
using Caliburn.Micro;
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Dashboard;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public abstract class DashboardGroupViewModelBase : GroupContentViewModelBase
    {
        private DashboardPanelViewModelBase _content;

        protected DashboardGroupViewModelBase(IDashboardManager dashboardManager)
        {
            dashboardManager = dashboardManager ?? throw new ArgumentNullException(nameof(dashboardManager));
            // The subscription is made here, before a derived constructor assigns Content, and is
            // never removed in this class.
            dashboardManager.CurrentDashboardChanged += DashboardManager_CurrentDashboardChanged;
        }

        public DashboardPanelViewModelBase Content
        {
            get => _content;
            // The value must not be null, since it is immediately conducted and initialized.
            // ConductWith makes the panel activate, deactivate and close together with this group.
            protected set
            {
                Set(ref _content, value);
                _content.ConductWith(this);
                _content.Initialize();
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SensorDashboardDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Only sensor items are forwarded to the panel; other or null items are ignored.
            if (item?.ItemModel is Common.Devices.ISensor sensor)
            {
                Content.NotifyOfDeviceChange(sensor);
            }
        }

        public override void Dispose()
        {
            Content?.Dispose();
            base.Dispose();
        }

        private void DashboardManager_CurrentDashboardChanged(object sender, NotifySelectedDashboardChangedEvent e)
        {
            Content.CurrentDashboard = e.Dashboard;
        }
    }
}
