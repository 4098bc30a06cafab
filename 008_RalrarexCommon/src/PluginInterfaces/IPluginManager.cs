/*
 * Lists all plugins, returns those of a given IPlugin type, and activates, deactivates or checks
 * plugins by PluginInfo.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPluginManager
    {
        IEnumerable<PluginInfo> Plugins { get; }

        IEnumerable<T> GetPlugins<T>() where T : IPlugin;
        void ActivatePlugin(PluginInfo plugin);
        void DeactivatePlugin(PluginInfo plugin);
        bool IsActive(PluginInfo plugin);
    }
}
