/*
 * Holds two pieces of state, the documents taken from the active tab bar and the selected item,
 * and combines them only when GroupsInContext is read, asking the ComponentManager for each
 * document's groups. The two setters may run in either order; while no item is set, no groups are
 * returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Ui;

/// <summary>
/// What the user sees: the documents of the active page's tab bar (with their sub-documents) and
/// the groups that belong to them for the selected item.
/// </summary>
public class ContextManager : IContextManager
{
    private readonly ComponentManager _componentManager;
    private IItemModelContainer _itemModelContainer;

    public ContextManager(ComponentManager componentManager)
    {
        _componentManager = componentManager;
    }

    /// <summary>
    /// Recomputed on each read; a group that belongs to several documents appears once.
    /// </summary>
    public IEnumerable<IGroupContentViewModel> GroupsInContext =>
        _itemModelContainer == null
            ? Enumerable.Empty<IGroupContentViewModel>()
            : DocsInContext.SelectMany(doc => _componentManager.GetGroupsForDocument(_itemModelContainer, doc)).Distinct().ToList();

    public List<IDocViewModel> DocsInContext { get; private set; } = new List<IDocViewModel>();

    public void SetDocContext(TabBarViewModel activeTabBar)
    {
        // A null tab bar clears the context; each tab gives its own item, then its sub-tabs (none
        // when null), keeping only documents and dropping duplicates.
        DocsInContext = activeTabBar?.Tabs
            .SelectMany(tab => new[] { tab.TabItem }.Concat(tab.SubTabItems ?? Enumerable.Empty<Common.Interfaces.ITabItem>()))
            .OfType<IDocViewModel>().Distinct().ToList() ?? new List<IDocViewModel>();
    }

    public void SetCurrentItemModelContainer(IItemModelContainer itemModelContainer)
    {
        _itemModelContainer = itemModelContainer;
    }
}
