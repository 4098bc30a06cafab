/*
 * Activates and deactivates plugins, lists inactive ones and answers whether a plugin is active,
 * by PluginInfo or by unique name.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPluginActivationService
    {
        IEnumerable<PluginInfo> InactivePlugins { get; }
        bool IsActive(string pluginUniqueName);
        bool IsActive(PluginInfo plugin);
        void ActivatePlugin(PluginInfo plugin);
        void DeactivatePlugin(PluginInfo plugin);
    }
}
