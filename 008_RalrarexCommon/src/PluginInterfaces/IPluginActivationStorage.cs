/*
 * Loads and stores which plugins are inactive, as a sequence of PluginInfo.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPluginActivationStorage
    {
        IEnumerable<PluginInfo> LoadInactivePlugins();
        void StoreInactivePlugins(IEnumerable<PluginInfo> inactivePlugins);
    }
}
