/*
 * Identifies the plugin to the host by name and version 1.0. It holds no resources, so Dispose and
 * OnLoaded have nothing to do.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class Plugin : IIoLinkMasterPlugin
    {
        /// <summary>
        /// Same value as PluginUniqueName, available without an instance.
        /// </summary>
        public static string StaticPluginUniqueName => "Belden";

        public string PluginDisplayName => "Belden";

        public string PluginUniqueName => "Belden";

        public int PluginMajorVersion => 1;

        public int PluginMinorVersion => 0;

        public void Dispose()
        {
        }

        public void OnLoaded()
        {
        }
    }
}
