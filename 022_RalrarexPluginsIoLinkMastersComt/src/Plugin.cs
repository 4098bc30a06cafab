/*
 * Identifies an IO-Link master plugin by display name, unique name and version 1.0, and OnLoaded
 * and Dispose do nothing. The unique name is also static, so it can be read without an instance.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    public class Plugin : IIoLinkMasterPlugin
    {
        public static string StaticPluginUniqueName => "Comtrol Ethernet";
        public string PluginDisplayName => "Comtrol Ethernet";
        public string PluginUniqueName => StaticPluginUniqueName;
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
