/*
 * Identifies the plugin to the host by name and by version 1.0. The static name can be read
 * without an instance, and Dispose and OnLoaded do nothing.
 */
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class Plugin : Ralrarex.Common.PluginInterfaces.IoLinkMaster.IIoLinkMasterPlugin
    {
        public static string StaticPluginUniqueName => "CMxxx";

        public string PluginDisplayName => "CMxxx";

        public string PluginUniqueName => "CMxxx";

        public int PluginMajorVersion => 1;

        public int PluginMinorVersion => 0;

        /// <summary>
        /// Dispose of anything not managed by autofac.
        /// </summary>
        public void Dispose()
        {
        }

        public void OnLoaded()
        {
        }
    }
}
