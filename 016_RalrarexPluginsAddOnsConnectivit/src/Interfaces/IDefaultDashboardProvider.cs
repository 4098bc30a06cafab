/*
 * Returns the default dashboard layouts for a given key.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDefaultDashboardProvider
    {
        IEnumerable<DashboardData> GetDefaultDashboards(string key);
    }
}
