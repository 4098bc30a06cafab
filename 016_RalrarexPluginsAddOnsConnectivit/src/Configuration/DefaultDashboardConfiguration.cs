/*
 * A persistent configuration object, stored at location "." and identified by a fixed GUID, that
 * holds the list of dashboard definitions loaded as defaults.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration
{
    [Guid("BC57A6B7-1478-43F7-8126-027BBAB2BA7E")]
    public class DefaultDashboardConfiguration : PersistentData, IConfigurationObject
    {
        public static string Location => ".";

        public List<DashboardData> Dashboards { get; set; } = new();
    }
}
