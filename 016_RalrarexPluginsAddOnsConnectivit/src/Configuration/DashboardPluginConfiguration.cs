/*
 * Stores the plugin's persisted settings under the "Connectivity" location, using a fixed GUID as
 * the configuration identity.
 */
using Ralrarex.Common.Configuration;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration
{
    [Guid("cfd28ef8-7859-44d4-bdaa-5d2879063313")]
    public class DashboardPluginConfiguration : IConfigurationObject
    {
        public static string Location => "Connectivity";

        /// <summary>
        /// Starts at -1, which is never a valid list index.
        /// </summary>
        public int LastSelectedParameterExportOptionIndex { get; set; } = -1;

        public int LastSelectedParameterImportOptionIndex { get; set; } = -1;
    }
}
