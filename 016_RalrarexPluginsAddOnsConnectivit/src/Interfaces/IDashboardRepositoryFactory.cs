/*
 * Creates a repository for one device from its id info, its content source tree, the stored
 * configuration and a set of default dashboards.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDashboardRepositoryFactory
    {
        IDashboardRepository CreateRepository(DeviceIdInfo deviceIdInfo, ITreeSourceCollection contentSource, DashboardConfiguration config, IEnumerable<DashboardData> defaultDashboards);
    }
}
