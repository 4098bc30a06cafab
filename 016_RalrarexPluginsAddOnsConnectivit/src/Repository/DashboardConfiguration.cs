/*
 * Holds the saved dashboard setup: the name of the current dashboard, the list of dashboards,
 * per-device settings and a Uid, stored through the PersistentData base, with Location giving a
 * fixed relative path string.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository
{
    [System.Runtime.InteropServices.Guid("129E97D2-D980-4640-BB43-7B4C2C46408B")]
    public class DashboardConfiguration : PersistentData, IConfigurationObject
    {
        public string CurrentDashboard { get; set; }

        /// <summary>
        /// Both lists start empty, so a newly built instance can be appended to without a null
        /// check.
        /// </summary>
        public List<DashboardData> Dashboards { get; set; } = new List<DashboardData>();

        public List<RepositoryDeviceSettingsData> Devices { get; set; } =
            new List<RepositoryDeviceSettingsData>();

        public string Uid { get; set; }

        public static string Location => @"Connectivity\Dashboards";
    }
}
