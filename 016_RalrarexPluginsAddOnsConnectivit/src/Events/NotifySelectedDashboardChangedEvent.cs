/*
 * Shared event that carries the dashboard view model which has become selected; the dashboard is
 * fixed when the event is created.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events
{
    public class NotifySelectedDashboardChangedEvent : ISharedEvent
    {
        public NotifySelectedDashboardChangedEvent(IDashboardViewModel dashboard)
        {
            Dashboard = dashboard;
        }

        public IDashboardViewModel Dashboard { get; }
    }
}
