/*
 * Returns the dashboard repository for a sensor, saves a repository, and raises an event when the
 * selected dashboard changes.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDashboardManager
    {
        #region Events
        event EventHandler<NotifySelectedDashboardChangedEvent> CurrentDashboardChanged;
        #endregion
        IDashboardRepository GetRepositoryFor(ISensor sensor);
        void Save(IDashboardRepository currentRepository);
    }
}
