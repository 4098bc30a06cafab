/*
 * Identifies the plugin to the host by a fixed name and version 1.0, and its OnLoaded and Dispose
 * do nothing. StaticPluginUniqueName lets MasterApi report the same name without an instance.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class Plugin : IIoLinkMasterPlugin
    {
        public static string StaticPluginUniqueName => "ZENNETRA Ethernet";
        public string PluginDisplayName => "ZENNETRA Ethernet";
        public string PluginUniqueName => "ZENNETRA Ethernet";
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
