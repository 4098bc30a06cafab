/*
 * Configuration object stored at location "DeviceLibrary" that keeps only the last protocol filter
 * string, with a fixed Guid identifying the type.
 */
using Ralrarex.Common.Configuration;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector
{
    [Guid("bd9c064b-841e-48d7-814b-4ad2630c5d43")]
    public class DeviceLibraryConfig : IConfigurationObject
    {
        public static string Location => "DeviceLibrary";

        public string LastProtocolFilter { get; set; }
    }
}
