/*
 * Conducts the documents of one page. It asks the component manager for the page's documents, and
 * recursively for sub-documents of tabbed ones, and shows them as tabs with one active at a time.
 * Selecting a tab, directly or through the tab-bar extension for sub-tabs, sets ActiveDoc. That
 * detaches the panes from the old document, saves its group expansion states, rebuilds the left
 * and right group panes for the new one, restores their states and activates the groups. The
 * current item-model container is pushed to the page, documents and groups on activation and
 * whenever it changes while active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.App;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;
using TabItemViewModel = Ralrarex.Visuals.UserControls.ViewModels.TabViewModel;
using ILinkService = Ralrarex.Common.Services.LinkService.ILinkService;

namespace Ralrarex.Ui.ViewModels
{
  public class PageViewModel : Conductor<IDocViewModel>.Collection.OneActive, IDisposable
  {
    /// <summary>
    /// Returned by ActiveDoc while no document has been chosen, so readers of the property never
    /// get null.
    /// </summary>
    private static readonly EmptyDocViewModel EmptyDocVm = new EmptyDocViewModel();
    private readonly IBusyIndicatorService _busyIndicatorService;
    private readonly ComponentManager _componentManager;
    private readonly GroupStateHandler _groupStateHandler;
    private readonly ILogger _logger = Logger<PageViewModel>.Create();
    private IDocViewModel _activeDoc;
    /// <summary>
    /// Set once the first bottom group has been forced expanded; from then on bottom groups get
    /// their saved state instead.
    /// </summary>
    private bool _elementsAtBottomAreInit;
    /// <summary>
    /// Groups built for the active document, kept so the item container can be pushed to them after
    /// the panes are filled.
    /// </summary>
    private IEnumerable<IGroupContentViewModel> _groupsOnDoc;
    /// <summary>
    /// Item model seen when the container was last set, letting the setter notice a new model
    /// inside the same container.
    /// </summary>
    private object _itemModel;
    private IItemModelContainer _itemModelContainer;
    private string _pageTitle;
    private bool _showTabBarExtension;

    public ExternalLinkViewModel VideoLinkVm { get; }

    public PageViewModel(
        IPage page,
        IItemModelContainer itemModelContainer,
        ComponentManager componentManager,
        GroupStateHandler groupStateHandler,
        IBusyIndicatorService busyIndicatorService,
        ILinkService linkService)
    {
      _componentManager = componentManager ?? throw new ArgumentNullException(nameof(componentManager));
      _groupStateHandler = groupStateHandler ?? throw new ArgumentNullException(nameof(groupStateHandler));
      _busyIndicatorService = busyIndicatorService;

      Page = page ?? throw new ArgumentNullException(nameof(page));
      PageTitle = Page.PageDisplayName;
      ItemModelContainer = itemModelContainer;

      VideoLinkVm = new ExternalLinkViewModel(linkService, null);
    }

    public GroupPaneViewModel LeftPaneVm { get; } = new GroupPaneViewModel();

    public GroupPaneViewModel RightPaneVm { get; } = new GroupPaneViewModel();

    public TabBarViewModel TabBarVm { get; } = new TabBarViewModel();

    public TabBarExtensionViewModel TabBarExtensionVm { get; } = new TabBarExtensionViewModel();

    public IPage Page { get; }

    /// <summary>
    /// With no document chosen, the empty placeholder is tested, not null.
    /// </summary>
    public bool DocumentHandlesTabsOnHisOwn => ActiveDoc is IHandleTabsOnMyOwn;

    public bool ShowTabBarExtension
    {
      get => _showTabBarExtension;
      set
      {
        if (_showTabBarExtension == value)
        {
          return;
        }

        _showTabBarExtension = value;
        // The extension's handler is wired only while it is shown, and the equality guard above
        // keeps it from being added twice.
        if (_showTabBarExtension)
        {
          TabBarExtensionVm.SelectedExtensionTabChanged += TabBarExtensionVmSelectedTabChanged;
        }
        else
        {
          TabBarExtensionVm.SelectedExtensionTabChanged -= TabBarExtensionVmSelectedTabChanged;
        }

        NotifyOfPropertyChange(nameof(ShowTabBarExtension));
      }
    }

    public IItemModelContainer ItemModelContainer
    {
      get => _itemModelContainer;

      set
      {
        LogItemModelContainer(value, "Setter");

        // Returns early only when both the container and its item model are unchanged. The same
        // container holding a replaced ItemModel still triggers a refresh.
        if (ReferenceEquals(_itemModelContainer, value) &&
            ReferenceEquals(_itemModel, _itemModelContainer?.ItemModel))
        {
          return;
        }

        // Records the item model of the new container, so a later change inside it is detected.
        _itemModel = value?.ItemModel;
        _itemModelContainer = value;

        // While inactive, nothing is refreshed here; OnActivateAsync refreshes the page and
        // documents when activation happens.
        if (IsActive)
        {
          RefreshItemModelContainerOnPageAndUpdateDocsAndGroups();
          VideoLinkVm.TryRefreshLink(Page as IHaveVideoLink);
        }

        PageTitle = Page.PageDisplayName;
      }
    }

    private IDocViewModel ActiveDoc
    {
      get => _activeDoc ?? EmptyDocVm;
      set
      {
        // A null value, e.g. when a selected tab is not a document, leaves the current document
        // unchanged.
        if (value == null)
        {
          return;
        }

        if (value is INeedBusyIndicator)
        {
          _busyIndicatorService.ShowBusyIndicator();
        }

        _logger.Debug($"ActiveDoc - Set {value}");
        Detach(_activeDoc);

        // The old document is remembered so UpdateGroups can save its group states before the
        // panes are rebuilt for the new one.
        IDocViewModel docToStateSave = _activeDoc;
        _activeDoc = value;

        RefreshItemModelOnDoc(_itemModelContainer, _activeDoc);
        // AsyncContext.Run blocks until the async deactivation finishes, because a property setter
        // cannot await.
        AsyncContext.Run(() => DeactivateGroups(false));
        UpdateGroups(ItemModelContainer, docToStateSave);
        Attach(_activeDoc);
        // Passes true as SelectTabFromTag's second argument, as every call in this class does.
        TabBarVm.SelectTabFromTag(_activeDoc, true);

        ActivateItemAsync(_activeDoc);

        AsyncContext.Run(ActivateGroups);
        // Hidden whether or not it was shown for this document.
        _busyIndicatorService.HideBusyIndicator();
      }
    }

    public string PageTitle
    {
      get => _pageTitle;
      set
      {
        // One value feeds the page title and both titles of the left pane.
        _pageTitle = LeftPaneVm.ExpandedTitle = LeftPaneVm.CollapsedTopTitle = value;
        NotifyOfPropertyChange(nameof(PageTitle));
      }
    }

    public void Dispose()
    {
      // Both tab-bar handlers are removed before their sources are disposed. Detach goes through
      // ActiveDoc, which may yield the empty placeholder.
      TabBarVm.SelectedTabChanged -= TabBarVmSelectedTabChanged;
      TabBarExtensionVm.SelectedExtensionTabChanged -= TabBarExtensionVmSelectedTabChanged;

      Detach(ActiveDoc);
      TabBarVm.Dispose();
      TabBarExtensionVm.Dispose();
      LeftPaneVm.Dispose();
      RightPaneVm.Dispose();
    }

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
      // Rebuilding the tabs may already select a tab and set ActiveDoc before the conductor
      // activates it below.
      RefreshItemModelContainerOnPageAndUpdateDocsAndGroups();

      if (Page is IActivatablePage page)
      {
        page.Activate();
      }

      await ActivateItemAsync(ActiveDoc, cancellationToken);

      VideoLinkVm.TryRefreshLink(Page as IHaveVideoLink);

      await base.OnActivateAsync(cancellationToken);
      await ActivateGroups();
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
      // Saves expansion states before deactivating, so they can be restored when this document's
      // groups are rebuilt.
      SaveGroupExpansionStates(_activeDoc);
      await base.OnDeactivateAsync(close, cancellationToken);
      await DeactivateGroups(close);

      if (Page is IActivatablePage page)
      {
        page.Deactivate();
      }
    }

    private void RefreshItemModelContainerOnPageAndUpdateDocsAndGroups()
    {
      if (Page is IDependOnSelectedItem dependentPage)
      {
        RefreshItemModelContainerOnPage(_itemModelContainer, dependentPage);
      }

      UpdateDocs();
    }

    private void TabBarVmSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
      ITabItem doc = e.SelectedTabItem;
      ITabItem parentDoc = e.ParentTabItem;
      bool hasSubTabItems = doc is IHaveSubTabItems;

      // A tab with sub-tabs only refreshes its sub-documents and opens the extension bar; it never
      // becomes the active document itself. A child tab shows a two-part path, and a plain
      // top-level tab hides the extension.
      if (hasSubTabItems)
      {
        RefreshCurrentItemOnSubTabItems(doc as IHaveSubTabItems);
      }

      if (parentDoc != null || hasSubTabItems)
      {
        ConfigureAndShowTabBarExtension(doc, parentDoc);
      }
      else
      {
        ShowTabBarExtension = false;
      }

      if (!hasSubTabItems)
      {
        ActiveDoc = doc as IDocViewModel;
      }
    }

    private void RefreshCurrentItemOnSubTabItems(IHaveSubTabItems hasSubTabItems)
    {
      // MoreLinq's ForEach runs eagerly over the sub-tab items that are documents.
      hasSubTabItems.SubTabItems.OfType<IDocViewModel>().ForEach(x => RefreshItemModelOnDoc(_itemModelContainer, x));
    }

    private void TabBarExtensionVmSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
      ActiveDoc = e.SelectedTabItem as IDocViewModel;
    }

    private void ConfigureAndShowTabBarExtension(ITabItem selectedTabItem, ITabItem parentTabItem)
    {
      ShowTabBarExtension = true;
      TabBarExtensionVm.ClearPath();
      TabBarExtensionVm.ClearExtensionTabItems();

      if (parentTabItem == null)
      {
        TabBarExtensionVm.SetFirstPathItem(selectedTabItem);
      }
      else
      {
        TabBarExtensionVm.SetFirstPathItem(parentTabItem);
        TabBarExtensionVm.SetSecondPathItem(selectedTabItem);
      }

      if (selectedTabItem is IHaveSubTabItems hasSubTabItemsSelected)
      {
        TabBarExtensionVm.SetParentTabItem(hasSubTabItemsSelected);
      }
    }

    private void RefreshItemModelOnDoc(IItemModelContainer item, IDocViewModel docVm)
    {
      LogItemModelContainer(item, "RefreshItemModelOnDoc");
      docVm?.UpdateCurrentItem(item);
    }

    private void RefreshItemModelContainerOnPage(IItemModelContainer item, IDependOnSelectedItem dependentPage)
    {
      LogItemModelContainer(item, "RefreshItemModelContainerOnPage");
      dependentPage.UpdateCurrentItem(item);
    }

    private void RefreshItemModelContainerOnGroups(IItemModelContainer item, IEnumerable<IGroupContentViewModel> groups)
    {
      LogItemModelContainer(item, "RefreshItemModelContainerOnGroups");
      groups.SaveIterate().Apply(contentVm => contentVm.UpdateCurrentItem(item));
    }

    private void UpdateDocs()
    {
      // The component manager chooses the documents from the page and the current item model,
      // which may be null.
      var docs = _componentManager.GetDocsOnPage(Page, ItemModelContainer?.ItemModel).ToList();

      // Sub-documents are filled in before the tabs are built from the top-level documents.
      AddSubDocsToTabbedDocsRecursive(docs.OfType<ITabbedDocViewModel>());
      AddDocsToTabBar(docs);
    }

    private void AddDocsToTabBar(IEnumerable<IDocViewModel> docs)
    {
      var previouslySelectedTab = TabBarVm.SelectedTab;

      // The handler is off while the selection is cleared and the tabs refilled, so those steps do
      // not set ActiveDoc. It is re-added before the selection below, so that selection does.
      TabBarVm.SelectedTabChanged -= TabBarVmSelectedTabChanged;
      TabBarVm.SelectedTab = null;
      TabBarVm.Clear();
      TabBarVm.AddTabRange(docs.Select(doc => new TabItemViewModel(doc)).ToList());
      TabBarVm.SelectedTabChanged += TabBarVmSelectedTabChanged;

      // On a device page with no earlier selection, the document titled like the parametrization
      // doc is preselected, or null if none matches. Otherwise the previous tab's document is
      // reselected; selection goes by document, so it survives the rebuilt tab objects.
      if (Page is IDevicePage && previouslySelectedTab == null)
      {
        IDocViewModel parametrizationDoc = docs.FirstOrDefault(doc => doc.DisplayName.Equals(DocTitles.Parametrization));
        TabBarVm.SelectTabFromTag(parametrizationDoc, true);
      }
      else
      {
        TabBarVm.SelectTabFromTag(previouslySelectedTab?.TabItem, true);
      }
    }

    /// <summary>
    /// Depth-first: each tabbed document gets its sub-documents, then the tabbed ones among them
    /// are processed. Recursion stops where no sub-document is tabbed.
    /// </summary>
    private void AddSubDocsToTabbedDocsRecursive(IEnumerable<ITabbedDocViewModel> tabbedDocVms)
    {
      foreach (ITabbedDocViewModel tabbedDocVm in tabbedDocVms)
      {
        tabbedDocVm.SubDocs = _componentManager.GetSubDocsOnTabbedDoc(tabbedDocVm, ItemModelContainer?.ItemModel)
          .ToList();

        AddSubDocsToTabbedDocsRecursive(tabbedDocVm.SubDocs.OfType<ITabbedDocViewModel>());
      }
    }

    private void UpdateGroups(IItemModelContainer item, IDocViewModel previousDoc)
    {
      // Without an item container the panes keep their current groups and no state is saved.
      if (item == null)
      {
        return;
      }

      SaveGroupExpansionStates(previousDoc);

      _groupsOnDoc = _componentManager.GetGroupsForDocument(item, _activeDoc).ToList();

      // Begin and End bracket the whole batch of removals and additions on both pane collections.
      LeftPaneVm.Content.CollectionChangeBegin();
      RightPaneVm.Content.CollectionChangeBegin();

      ClearGroups();

      foreach (IGroupContentViewModel groupContentVm in _groupsOnDoc)
      {
        var groupVm = new GroupViewModel<IGroupContentViewModel>(groupContentVm, groupContentVm.DisplayName);

        RestoreGroupExpansionStates(groupVm);

        // Groups flagged IsOnAlternativePane go to the right pane, all others to the left.
        if (!groupContentVm.IsOnAlternativePane)
        {
          LeftPaneVm.Content.Add(groupVm);
        }
        else
        {
          RightPaneVm.Content.Add(groupVm);
        }
      }

      LeftPaneVm.Content.CollectionChangeEnd();
      RightPaneVm.Content.CollectionChangeEnd();

      // Expansion modes are applied only after the batch has ended.
      LeftPaneVm.Content.InitializeGroupExpansion(Page.GroupExpansionModeLeft);
      RightPaneVm.Content.InitializeGroupExpansion(Page.GroupExpansionModeRight);

      RefreshItemModelContainerOnGroups(_itemModelContainer, _groupsOnDoc);
    }

    private async Task ActivateGroups()
    {
      await LeftPaneVm.Content.Activate();
      await RightPaneVm.Content.Activate();
    }

    private async Task DeactivateGroups(bool close)
    {
      await LeftPaneVm.Content.Deactivate(close);
      await RightPaneVm.Content.Deactivate(close);
    }

    private void RestoreGroupExpansionStates(GroupViewModel<IGroupContentViewModel> groupViewModel)
    {
      if (groupViewModel.Content == null)
      {
        return;
      }

      GroupExpansionModes mode = groupViewModel.Content.IsOnAlternativePane
          ? Page.GroupExpansionModeRight
          : Page.GroupExpansionModeLeft;

      // Only these three modes restore saved state; other modes leave the group's default state
      // before the bottom-group rule below.
      if (mode == GroupExpansionModes.None ||
          mode == GroupExpansionModes.Persistent ||
          mode == GroupExpansionModes.PersistentAccordion)
      {
        _groupStateHandler.Restore(groupViewModel, _activeDoc);
      }

      // The first bottom group this model ever builds is forced expanded and sets the flag. Every
      // later bottom group is restored from the handler whatever the mode. So bottom group A
      // starts expanded on the first document, and after a document switch it shows its saved
      // state.
      if (groupViewModel.Content.IsOnBottom)
      {
        if (_elementsAtBottomAreInit)
        {
          _groupStateHandler.Restore(groupViewModel, _activeDoc);
          return;
        }

        groupViewModel.IsCollapsed = false;
        _elementsAtBottomAreInit = true;
      }
    }

    /// <summary>
    /// Each pane stores its groups' states under the given document, using that pane's own
    /// expansion mode.
    /// </summary>
    private void SaveGroupExpansionStates(IDocViewModel docViewModel)
    {
      if (docViewModel == null)
      {
        return;
      }

      LeftPaneVm.Content.StoreInGroupStateHandler(Page.GroupExpansionModeLeft, _groupStateHandler, docViewModel);
      RightPaneVm.Content.StoreInGroupStateHandler(Page.GroupExpansionModeRight, _groupStateHandler, docViewModel);
    }

    private void ClearGroups()
    {
      LeftPaneVm.Content.DisposeItems();
      RightPaneVm.Content.DisposeItems();
    }

    /// <summary>
    /// Connects the new document to both panes after their groups have been rebuilt; Detach undoes
    /// this for the previous document.
    /// </summary>
    private void Attach(IDocViewModel docViewModel)
    {
      if (docViewModel == null)
      {
        return;
      }

      LeftPaneVm.Content.Connect(docViewModel);
      RightPaneVm.Content.Connect(docViewModel);
    }

    private void Detach(IDocViewModel docViewModel)
    {
      if (docViewModel == null)
      {
        return;
      }

      LeftPaneVm.Content.Disconnect(docViewModel);
      RightPaneVm.Content.Disconnect(docViewModel);
    }

    private void LogItemModelContainer(IItemModelContainer item, string source)
    {
      if (item != null)
      {
        _logger.Debug($"{source}: ItemModelContainer = {item.GetType().FullName}");
      }
      else
      {
        _logger.Debug($"{source}: ItemModelContainer = NULL");
      }
    }
  }
}
