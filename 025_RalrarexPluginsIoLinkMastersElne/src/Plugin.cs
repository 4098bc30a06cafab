/*
 * Identifies the plugin by the name "Tmg" at version 1.0, and its load and dispose hooks do
 * nothing.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class Plugin : IIoLinkMasterPlugin
{
    public string PluginDisplayName => "Tmg";

    public string PluginUniqueName => "Tmg";

    public static string StaticPluginUniqueName => "Tmg";

    public int PluginMajorVersion => 1;

    public int PluginMinorVersion => 0;

    public void Dispose()
    {
    }

    public void OnLoaded()
    {
    }
}
