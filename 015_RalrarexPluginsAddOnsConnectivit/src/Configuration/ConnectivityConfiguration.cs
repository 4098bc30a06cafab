/*
 * Configuration object stored under the "Connectivity" location, holding whether empty master
 * ports are shown; it defaults to showing them.
 */
using Ralrarex.Common.Configuration;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Configuration
{
    [Guid("8639E2CF-7F64-4270-81EE-2018E16E7A51")]
    public class ConnectivityConfiguration : IConfigurationObject
    {
        public static string Location => "Connectivity";
        public bool ShowEmptyMasterPortsFlag { get; set; } = true;
    }
}
