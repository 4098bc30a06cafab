/*
 * Holds one device's dashboards: the observable list, the templates, the default data and the
 * current selection, with an event for changes of that selection. It can mark the current
 * dashboard as default, add, delete, import and export dashboards, and produce persistent
 * configuration, and it is disposable.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDashboardRepository : IDisposable
    {
        event EventHandler<NotifySelectedDashboardChangedEvent> CurrentDashboardChanged; 
        ObservableCollection<IDashboardViewModel> Dashboards { get; }
        IList<DashboardData> DashboardTemplates { get; }
        IDashboardViewModel CurrentDashboard { get; set; }
        DashboardData DefaultDashboardData { get; }
        DeviceIdInfo DeviceIdInfo { get; }
        void SetCurrentDashboardDefault(bool isDefault);
        /// <summary>
        /// The data argument is optional; passing none leaves the new dashboard's content to the
        /// implementation.
        /// </summary>
        void AddNewDashboard(DashboardData data = null);
        void DeleteDashboard(IDashboardViewModel dashboard);
        DashboardConfiguration GetPersistentData();
        string ExportCurrentDashboard();
        bool ImportDashboard(DashboardData data);
    }
}
