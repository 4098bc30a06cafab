/*
 * Reads default dashboard definitions from the Dashboards folder under the assets path. The
 * constructor picks one subfolder and binds a directory-based configuration service to it. Every
 * later lookup by key goes through that service. The folder is chosen only once, at construction
 * time.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Migrations;
using Ralrarex.Common.Notifications;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration;

public class DefaultDashboardProvider : IDefaultDashboardProvider
{
    private readonly IConfigurationService _configurationService;

    public DefaultDashboardProvider(ISerializationBinder serializationBinder, IEnumerable<IConfigurationErrorHandler> errorHandlers, IPathConfiguration pathConfiguration)
    {
        var path = Path.Combine(pathConfiguration.AssetsPath, "Dashboards");
        // This runs before the service exists because the service is bound to the folder it
        // returns.
        var dashboardLocation = GetCurrentDashboardFolder(path);

        _configurationService = new ConfigurationService(new DirectoryConfigNamingConvention(),
            serializationBinder, errorHandlers, dashboardLocation);
    }

    /// <summary>
    /// Returns null when the key has no stored configuration. Otherwise it returns the stored
    /// Dashboards list.
    /// </summary>
    public IEnumerable<DashboardData> GetDefaultDashboards(string key)
    {
        if (!_configurationService.HasConfig<DefaultDashboardConfiguration>(key))
        {
            return null;
        }

        var config = _configurationService.GetConfig<DefaultDashboardConfiguration>(key);

        return config?.Dashboards;
    }

    /// <summary>
    /// The full paths are sorted as strings and the last one wins, so "9" is picked over "10". When
    /// there are no subfolders, the result is null.
    /// </summary>
    private string GetCurrentDashboardFolder(string baseFolder)
    {
        var allfolders = Directory.GetDirectories(baseFolder).ToList();
        allfolders.Sort();
        return allfolders.LastOrDefault();
    }
}
