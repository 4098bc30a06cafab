using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Ui;

/// <summary>
/// Puts the main screen together from what the plugins register: the modules of the module
/// sidebar, the pages of an item, the documents (tabs) of a page and the groups beside a document,
/// each in its sorting order.
/// </summary>
public class ComponentManager : IPageManager, IDocumentManager
{
    private readonly IReadOnlyList<IDocViewModel> _docs;
    private readonly IReadOnlyList<IGroupContentViewModel> _groups;
    private readonly IReadOnlyList<IModule> _modules;
    private readonly IPageSelectionReminder _pageSelectionReminder;
    private readonly IReadOnlyList<IPage> _pages;

    public ComponentManager(IEnumerable<IModule> modules, IEnumerable<IPage> pages, IEnumerable<IDocViewModel> docs,
        IEnumerable<IGroupContentViewModel> groups, IPageSelectionReminder pageSelectionReminder)
    {
        _modules = modules.OrderBy(m => m.SortingIndex).ToList();
        _pages = pages.OrderBy(p => p.SortingIndex).ToList();
        _docs = docs.OrderBy(d => d.SortingIndex).ToList();
        _groups = groups.OrderBy(g => g.SortingIndex).ToList();
        _pageSelectionReminder = pageSelectionReminder;
    }

    /// <summary>
    /// Raised when modules come or go while the program runs.
    /// </summary>
    public event EventHandler ModulesChanged;

    public IEnumerable<IModule> ActiveModules => _modules;

    public IEnumerable<IPage> GetPagesForItem(IItemModelContainer item)
    {
        return _pages.Where(p => p.IsEnabled && p.IsAssociatedWithItem(item));
    }

    /// <summary>
    /// The page to open for the item: the one the user chose for such items before, else the
    /// item's default page, else its first page; null when no page belongs to the item.
    /// </summary>
    public IPage GetPage(IItemModelContainer item)
    {
        var pages = GetPagesForItem(item).ToList();
        var selected = _pageSelectionReminder.GetSelectedPage(item);
        return pages.Contains(selected) ? selected : pages.FirstOrDefault(p => p.IsDefaultForItem(item)) ?? pages.FirstOrDefault();
    }

    public IEnumerable<IDocViewModel> GetDocsOnPage(IPage page, object itemModel)
    {
        return DocsOf(page, itemModel);
    }

    public IEnumerable<IDocViewModel> GetSubDocsOnTabbedDoc(ITabbedDocViewModel tabbedDocVm, object itemModel)
    {
        return DocsOf(tabbedDocVm, itemModel);
    }

    public IEnumerable<IGroupContentViewModel> GetGroupsForDocument(IItemModelContainer item, IDocViewModel doc)
    {
        return _groups.Where(g => g.IsGroupAssociatedWith(item, doc));
    }

    /// <summary>
    /// A document that depends on item and model says by that alone where it belongs; any other
    /// says it by the item.
    /// </summary>
    private IEnumerable<IDocViewModel> DocsOf(IAssociableItem owner, object itemModel)
    {
        return _docs.Where(d => !ReferenceEquals(d, owner) &&
                                (d is IDependOnItemAndModel dependent ? dependent.IsAssociatedWithItemAndModel(owner, itemModel) : d.IsAssociatedWithItem(owner)));
    }
}
