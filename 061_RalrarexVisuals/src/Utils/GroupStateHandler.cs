/*
 * Remembers whether each group is collapsed, per document view-model type and group content type,
 * and writes those flags back to configuration when disposed. Store and Restore load the
 * configuration once, on first use, and then share it in memory; Dispose saves it only if one of
 * them ran first.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;

namespace Ralrarex.Visuals.Utils;

public class GroupStateHandler : IDisposable
{
    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Stays null until the first Store or Restore, which lets Dispose skip saving when nothing was
    /// loaded.
    /// </summary>
    private GroupExpansionConfiguration? _expansionConfiguration;

    public GroupStateHandler(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    public void Dispose()
    {
        if (_expansionConfiguration is not null)
        {
            _configurationService.SetConfig(_expansionConfiguration);
        }
    }

    public void Store(IGroupViewModel groupViewModel, IDocViewModel docViewModel)
    {
        if (_expansionConfiguration is null)
        {
            _expansionConfiguration = _configurationService
                .GetConfig<GroupExpansionConfiguration>();
        }

        var docTypeContentTypeName = GetGroupKey(docViewModel, groupViewModel);
        // The stored flag is IsCollapsed, so true means the group was collapsed.
        var expansionState = groupViewModel.IsCollapsed;

        if (_expansionConfiguration.ContainsKey(docTypeContentTypeName))
        {
            _expansionConfiguration[docTypeContentTypeName] = expansionState;
        }
        else
        {
            _expansionConfiguration.Add(docTypeContentTypeName, expansionState);
        }
    }

    public void Restore(IGroupViewModel groupViewModel, IDocViewModel docViewModel)
    {
        if (_expansionConfiguration is null)
        {
            _expansionConfiguration = _configurationService
                .GetConfig<GroupExpansionConfiguration>();
        }

        var docTypeContentTypeName = GetGroupKey(docViewModel, groupViewModel);
        // An unknown key leaves the group's current state untouched.
        if (_expansionConfiguration.ContainsKey(docTypeContentTypeName))
        {
            groupViewModel.IsCollapsed = _expansionConfiguration[docTypeContentTypeName];
        }
    }

    private string GetGroupKey(IDocViewModel docViewModel, IGroupViewModel groupViewModel)
    {
        // The key is built from runtime types, not instances, so every document of one type shares
        // a group's saved state.
        return $"{docViewModel.GetType().FullName}_{groupViewModel.ContentType.FullName}";
    }
}
