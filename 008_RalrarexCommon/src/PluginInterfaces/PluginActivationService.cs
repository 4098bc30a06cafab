/*
 * Tracks which plugins the user has turned off. It keeps the inactive list in memory and writes it
 * back through the storage object whenever it changes. A plugin counts as active unless its fully
 * qualified name appears in that list, so with no stored data every plugin is active. Every lookup
 * and change compares plugins by FullyQualifiedName only, never by object identity.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.PluginInterfaces
{
    public class PluginActivationService : IPluginActivationService
    {
        private readonly IPluginActivationStorage _pluginActivationStorage;
        /// <summary>
        /// Filled by the first IsActive, ActivatePlugin or DeactivatePlugin call; InactivePlugins stays null until then.
        /// </summary>
        private List<PluginInfo> _inactivePlugins;

        public PluginActivationService(IPluginActivationStorage pluginActivationStorage)
        {
            _pluginActivationStorage = pluginActivationStorage;
        }

        public IEnumerable<PluginInfo> InactivePlugins => _inactivePlugins;

        public bool IsActive(string fullyQualifiedName)
        {
            if (_inactivePlugins is null)
            {
                // The list is loaded once and cached; later changes to the backing file are not
                // seen by this instance.
                _inactivePlugins = _pluginActivationStorage.LoadInactivePlugins().ToList();
            }

            // All returns true on an empty list. For example, with inactive names ["A"],
            // IsActive("B") is true and IsActive("A") is false.
            return _inactivePlugins.All(p => p.FullyQualifiedName != fullyQualifiedName);
        }

        public bool IsActive(PluginInfo plugin)
        {
            return IsActive(plugin.FullyQualifiedName);
        }

        public void ActivatePlugin(PluginInfo plugin)
        {
            if (_inactivePlugins is null)
            {
                _inactivePlugins = _pluginActivationStorage.LoadInactivePlugins().ToList();
            }
            // The match is by name, so a different PluginInfo object with the same
            // FullyQualifiedName still removes the stored entry.
            var inactivePlugin = _inactivePlugins.FirstOrDefault(p => p.FullyQualifiedName == plugin.FullyQualifiedName);

            if (inactivePlugin != null)
            {
                _inactivePlugins.Remove(inactivePlugin);
                // Storage is written only when something was removed. Activating a plugin that is
                // already active does no I/O.
                _pluginActivationStorage.StoreInactivePlugins(_inactivePlugins);
            }
        }

        public void DeactivatePlugin(PluginInfo plugin)
        {
            if (_inactivePlugins is null)
            {
                _inactivePlugins = _pluginActivationStorage.LoadInactivePlugins().ToList();
            }
            var inactivePlugin = _inactivePlugins.FirstOrDefault(p => p.FullyQualifiedName == plugin.FullyQualifiedName);

            // A plugin that is already listed is not added again, which keeps each name in the
            // list at most once.
            if (inactivePlugin is null)
            {
                _inactivePlugins.Add(plugin);
                _pluginActivationStorage.StoreInactivePlugins(_inactivePlugins);
            }
        }
    }
}
