/*
 * Merges the plugins loaded in this run with the inactive plugins that the activation service
 * remembers into one sorted list. Switching a plugin on or off is forwarded to that service. Each
 * switch first asks the service about the plugin, so the service has read its stored list before
 * it changes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The plugins loaded in this run and the ones switched off; switching takes effect at the next
/// start, when the plugins' installers read the activation service.
/// </summary>
public class PluginManager : IPluginManager
{
    private readonly IReadOnlyList<IPlugin> _plugins;
    private readonly IPluginActivationService _pluginActivationService;
    private readonly IPluginCategorizer _pluginCategorizer;

    public PluginManager(IEnumerable<IPlugin> plugins, IPluginActivationService pluginActivationService, IPluginCategorizer pluginCategorizer)
    {
        // The injected sequence is copied once, so Plugins and GetPlugins see the same instances
        // on every call, even if that sequence is lazy.
        _plugins = plugins.ToList();
        _pluginActivationService = pluginActivationService;
        _pluginCategorizer = pluginCategorizer;
    }

    /// <summary>
    /// Entries with the same fully qualified name collapse to the first one, and Concat puts loaded
    /// plugins first, so a loaded plugin's info wins over a stored inactive entry. A null inactive
    /// list counts as empty. Each read builds a new list sorted by category, then name.
    /// </summary>
    public IEnumerable<PluginInfo> Plugins =>
        _plugins.Select(CreatePluginInfo)
            .Concat(_pluginActivationService.InactivePlugins ?? Enumerable.Empty<PluginInfo>())
            .GroupBy(p => p.FullyQualifiedName).Select(g => g.First())
            .OrderBy(p => p.Category).ThenBy(p => p.Name)
            .ToList();

    public IEnumerable<T> GetPlugins<T>() where T : IPlugin
    {
        return _plugins.OfType<T>();
    }

    public void ActivatePlugin(PluginInfo plugin)
    {
        EnsureLoaded(plugin);
        _pluginActivationService.ActivatePlugin(plugin);
    }

    public void DeactivatePlugin(PluginInfo plugin)
    {
        EnsureLoaded(plugin);
        _pluginActivationService.DeactivatePlugin(plugin);
    }

    public bool IsActive(PluginInfo plugin)
    {
        return _pluginActivationService.IsActive(plugin);
    }

    private PluginInfo CreatePluginInfo(IPlugin plugin)
    {
        // The version keeps only the major and minor numbers. The category is decided from the
        // plugin's runtime type.
        var type = plugin.GetType();
        return new PluginInfo(plugin.PluginDisplayName, plugin.PluginUniqueName,
            new Version(plugin.PluginMajorVersion, plugin.PluginMinorVersion), _pluginCategorizer.Categorize(type), type.FullName);
    }

    /// <summary>
    /// The activation service reads its stored list on its first question.
    /// </summary>
    private void EnsureLoaded(PluginInfo plugin)
    {
        // The answer is discarded; only the side effect of the call matters.
        _pluginActivationService.IsActive(plugin);
    }
}
