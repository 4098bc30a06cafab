/*
 * Hosts the main shell: a module sidebar, an item selector pane, a pages sidebar and exactly one
 * active page at a time. Module, item and page changes come from the constructor's start-module
 * choice, sidebar clicks, event-aggregator messages and the component manager's ModulesChanged
 * event. They all funnel through ChangeModule → ChangeItem → ActivatePage. Each step refreshes the
 * pages sidebar and keeps _module, _itemModelContainer and ActivePage consistent. The module
 * remembers its current item in CurrentModelContainer, so switching back to a module restores the
 * item last shown in it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ralrarex.Common.App;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Ui.Models;
using Ralrarex.Ui.Views;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MahApps.Metro.Controls;

namespace Ralrarex.Ui.ViewModels
{
    public class MainScreenViewModel : Conductor<PageViewModel>.Collection.OneActive,
        IHandle<RequestCurrentItemRefreshEvent>,
        IHandle<SelectPageMessage>,
        IHandle<SelectModuleEvent>,
        IHandle<SideBarItemSelectedEvent>,
        IHandle<SelectItemMessage>,
        IDisposable
    {
        private static readonly ILogger Logger = Common.Logging.Logger<MainScreenViewModel>.Create();
        private readonly IBusyIndicatorService _busyIndicatorService;
        private readonly IContextManager _contextManager;
        private readonly ComponentManager _componentManager;
        private readonly ICurrentItemSelector _currentItemSelector;
        private readonly GroupStateHandler _groupStateHandler;
        private readonly ILinkService _linkService;
        private readonly IPageSelectionReminder _pageSelectionReminder;
        private readonly IResourceManager _resourceManager;
        private readonly VisualElementsStateHandler _visualElementsStateHandler;

        private PageViewModel _activePage;
        private IItemModelContainer _itemModelContainer;
        private IModule _module;
        private bool _isMultiPageModule;
        

        public MainScreenViewModel(
            IEventAggregator eventAggregator,
            ComponentManager componentManager,
            ISideBarBottomItemFactory sideBarBottomItemFactory,
            GroupStateHandler groupStateHandler,
            VisualElementsStateHandler visualElementsStateHandler,
            ICurrentItemSelector currentItemSelector,
            IResourceManager resourceManager,
            IPageSelectionReminder pageSelectionReminder,
            ILinkService linkService,
            IBusyIndicatorService busyIndicatorService,
            IContextManager contextManager)
        {
            _componentManager = componentManager ?? throw new ArgumentNullException(nameof(componentManager));
            _currentItemSelector = currentItemSelector ?? throw new ArgumentNullException(nameof(currentItemSelector));
            _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
            _pageSelectionReminder = pageSelectionReminder;
            _groupStateHandler = groupStateHandler ?? throw new ArgumentNullException(nameof(groupStateHandler));
            _visualElementsStateHandler = visualElementsStateHandler ?? throw new ArgumentNullException(nameof(visualElementsStateHandler));
            _linkService = linkService ?? throw new ArgumentNullException(nameof(linkService));
            _busyIndicatorService = busyIndicatorService;
            _contextManager = contextManager;

            ModuleSideBarVm = BuildModuleSidebar(eventAggregator, sideBarBottomItemFactory);
            InitializeSidebarTopItems();
            SelectorPaneVm = new PaneViewModel<GroupViewModel<IItemSelector>>();
            SelectorPaneVm.Content = new GroupViewModel<IItemSelector>();
            var collapsedStateHandler = new PagesSideBarCollapsedStateHandler(_visualElementsStateHandler);
            var brush = _resourceManager.GetResource<Brush>("Brush_PageSidebar");
            var brushOffWhite = Brushes.White;
            PagesSidebarVm = new SideBarViewModel(eventAggregator, _resourceManager, collapsedStateHandler, brush, brushOffWhite, null);

            // Subscribing on the UI thread makes every HandleAsync below run on the dispatcher, so
            // they may touch the bound sidebar collections directly.
            eventAggregator.SubscribeOnUIThread(this);

            _componentManager.ModulesChanged += ComponentManager_ModulesChanged;
        }


        protected override async Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            // The first module is chosen on first activation, not in the constructor, because
            // ChangeModule awaits sidebar and page activation calls.
            await SelectStartModule();
        }

        /// <summary>
        /// The pages sidebar shows only when the active page has content and the current item has
        /// more than one page; both setters below raise this property's change notification.
        /// </summary>
        public bool PagesSidebarVisible => PageHasContent && IsMultiPageModule;

        private bool IsMultiPageModule
        {
            get => _isMultiPageModule;
            set
            {
                _isMultiPageModule = value;
                NotifyOfPropertyChange(() => PagesSidebarVisible);
            }
        }

        private bool PageHasContent => ActivePage?.Page is not IHaveNoContent;

        private PageViewModel ActivePage
        {
            get => _activePage;
            set
            {
                Logger.Debug($"ActivePage - Set {_activePage?.Page}");
                _activePage = value;
                NotifyOfPropertyChange(() => PagesSidebarVisible);
            }
        }

        private IModule Module
        {
            get => _module;
        }

        private async Task SelectStartModule()
        {
            var startScreenModule = GetStartScreenModule();
            await ChangeModule(startScreenModule);
        }

        private async Task ChangeModule(IModule module)
        {
            // Re-selecting the already active module (for example, a sidebar click on the
            // highlighted module) is a no-op, so its item and page are not reset.
            if (!ReferenceEquals(_module, module))
            {
                _module = module;
                // The sidebar highlight is moved first; then the module's remembered or default
                // item is loaded, which activates its page; only then are the selector pane and
                // the pages sidebar rebuilt for that item.
                await ModuleSideBarVm.SelectItemFromUserData(_module, true);
                await ChangeItem(GetCurrentItem());
                await UpdateItemSelectorPane();
                await UpdatePagesSidebar(ItemModelContainer, ActivePage?.Page);
            }
        }

        /// <summary>
        /// Prefers the item the module last showed; if there is none, it asks a selector-based
        /// module for its default item; it returns null for a plain module with no remembered item.
        /// </summary>
        private IItemModelContainer GetCurrentItem()
        {
            if (_module?.CurrentModelContainer is not null)
            {
                return _module.CurrentModelContainer;
            }

            if (_module is IModuleWithItemSelector moduleWithItemSelector)
            {
                return moduleWithItemSelector.ItemSelectorBuilder.GetDefaultItem();
            }
            return null;
        }

        private IItemModelContainer ItemModelContainer => _itemModelContainer;

        private async Task ChangeItem(IItemModelContainer item)
        {
            // The item is stored on the module too, which is what GetCurrentItem reads back on the
            // next switch to this module.
            _itemModelContainer = item;

            if (_module is not null)
            {
                _module.CurrentModelContainer = _itemModelContainer;
            }

            var currentPage = _componentManager.GetPage(_itemModelContainer);
            // No page for this item leaves the previous page active and the sidebars unchanged.
            if (currentPage is null)
            {
                return;
            }

            // Same page as before: only the item changes, so the existing page view model is given
            // the new container instead of being re-activated.
            if (ReferenceEquals(currentPage, ActivePage?.Page))
            {
                await UpdatePagesSidebar(ItemModelContainer, currentPage);
                ActivePage.ItemModelContainer = _itemModelContainer;
            }
            else
            {
                await ActivatePage(currentPage);
            }
        }

        private async Task ChangePage(IPage page)
        {
            if (page == null)
            {
                return;
            }

            await ActivatePage(page);
            // Only user-driven page changes are reported to the reminder; page switches caused by
            // item or module changes go through ActivatePage directly.
            _pageSelectionReminder.PageSelectedByUser(page, ItemModelContainer);
        }

        public SideBarViewModel ModuleSideBarVm { get; }

        public PaneViewModel<GroupViewModel<IItemSelector>> SelectorPaneVm { get; }

        public SideBarViewModel PagesSidebarVm { get; }

        public void Dispose()
        {
            // Hands the current module to StoreStartScreenModule; GetStartScreenModule later
            // matches module ids against GetStartScreenModule of the same handler.
            _visualElementsStateHandler.StoreStartScreenModule(Module);
            ActivePage?.Dispose();
            this.SelectorPaneVm.Dispose();
        }

        protected override void OnViewLoaded(object view)
        {
            if (view is MainScreenView mainScreenView)
            {
                // If no ContentControl named "PageContainer" is found, the busy indicator keeps
                // whatever container it had.
                var pageContainer = UIHelper.FindChild<ContentControl>(mainScreenView, "PageContainer");
                if (pageContainer != null)
                {
                    _busyIndicatorService.Container = pageContainer;
                }
            }

            base.OnViewLoaded(view);
        }

        private async Task ActivatePage(IPage page)
        {
            Logger.Debug($"ActivatePage - {page}");
            if (!ReferenceEquals(ActivePage?.Page, page))
            {
                // Page view models are cached in the conductor's Items and matched by page
                // reference, so returning to a page reuses its view model and only swaps in the
                // current item.
                PageViewModel pageViewModel = Items.FirstOrDefault(i => ReferenceEquals(i.Page, page));
                if (pageViewModel is null)
                {
                    Logger.Debug($"Create pageVm - {page}");
                    pageViewModel = new PageViewModel(page, _itemModelContainer, _componentManager, _groupStateHandler, _busyIndicatorService, _linkService);
                }
                else
                {
                    Logger.Debug($"Reuse pageVm - {page}");
                    pageViewModel.ItemModelContainer = ItemModelContainer;
                }
                // ActivePage is set before the conductor activation so the sidebar selection and
                // PagesSidebarVisible already reflect the new page; the context manager is updated
                // last, once the page is the active item.
                ActivePage = pageViewModel;
                await UpdatePagesSidebar(ItemModelContainer, page);

                await ActivateItemAsync(ActivePage);
                UpdateContextManager();
            }
        }

        private void UpdateContextManager()
        {
            _contextManager.SetDocContext(ActivePage.TabBarVm);
            _contextManager.SetCurrentItemModelContainer(ItemModelContainer);
        }

        private SideBarViewModel BuildModuleSidebar(IEventAggregator eventAggregator, ISideBarBottomItemFactory sideBarBottomItemFactory)
        {
            var collapsedStateHandler = new ModuleSideBarCollapsedStateHandler(_visualElementsStateHandler);
            var offWhiteBrush = Brushes.White;
            var brush = _resourceManager.GetResource<Brush>("Brush_LorsavoBlue");

            // The brush arguments are in the opposite order from the pages sidebar in the
            // constructor, and only this sidebar gets a bottom-item factory.
            return new SideBarViewModel(eventAggregator, _resourceManager, collapsedStateHandler, offWhiteBrush, brush, sideBarBottomItemFactory.Create)
            {
                ExpandedTitle = "Apps"
            };
        }

        private void InitializeSidebarTopItems()
        {
            // The previous selection is captured before the items are cleared; it decides below
            // whether the current module is re-highlighted.
            var selectedModuleViewModel = ModuleSideBarVm.SelectedItem;

            ModuleSideBarVm.ClearTopItems();

            var activeEssentialModules = _componentManager.ActiveModules.Where(module => module.IsEssentialModule);
            foreach (var module in activeEssentialModules)
            {
                ModuleSideBarVm.AddTopItem(module, module.ModuleDisplayName, null, module.ModuleIcon);
            }
            // Essential modules come first. A gap follows the last one only when both groups are
            // non-empty, e.g. essentials A, B and other C give A, B (space), C.
            if (ModuleSideBarVm.TopItems.Any())
            {
                if (_componentManager.ActiveModules.Any(module => !module.IsEssentialModule))
                {
                    ModuleSideBarVm.TopItems.Last().HasSpaceAfter = true;
                }
            }

            var activeOtherModules = _componentManager.ActiveModules.Where(module => !module.IsEssentialModule);
            foreach (var module in activeOtherModules)
            {
                ModuleSideBarVm.AddTopItem(module, module.ModuleDisplayName, null, module.ModuleIcon);
            }

            if (selectedModuleViewModel is not null)
            {
                // The current module is re-highlighted only if it is still listed; a removed
                // module is handled by ComponentManager_ModulesChanged.
                if (_module is not null && ModuleSideBarVm.TopItems.Any(x => ReferenceEquals(x.UserData, _module)))
                {
                    ModuleSideBarVm.SelectItemFromUserData(_module, true);
                }
            }
        }

        private async Task UpdateItemSelectorPane()
        {
            if (Module is IModuleWithItemSelector moduleWithItemSelector)
            {
                var selector = moduleWithItemSelector.ItemSelectorBuilder.ItemSelector;
                _currentItemSelector.ItemSelector = selector;
                SelectorPaneVm.IsVisible = true;
                SelectorPaneVm.Content.Content = selector;
                // Items that are not IItemSelectorItemViewModel are passed as null by the as-cast.
                await selector.SelectItem(ItemModelContainer as IItemSelectorItemViewModel);
                SelectorPaneVm.CollapsedTopTitle = moduleWithItemSelector.ModuleDisplayName;
                SelectorPaneVm.ExpandedTitle = moduleWithItemSelector.ModuleDisplayName;
            }
            else
            {
                SelectorPaneVm.IsVisible = false;
                SelectorPaneVm.Content.Clear();
            }
        }

        private async Task UpdatePagesSidebar(IItemModelContainer itemModelContainer, IPage page)
        {
            // Clearing first means a missing module leaves the pages sidebar empty rather than
            // showing the previous module's pages.
            PagesSidebarVm.ClearTopItems();
            if (Module is null)
            {
                // There must be always a module available
                return;
            }

            var pages = _componentManager.GetPagesForItem(itemModelContainer).ToArray();
            // E.g. an item with one page sets this to false, which hides the pages sidebar even if
            // the page has content.
            IsMultiPageModule = pages.Length > 1;
            foreach (var p in pages)
            {
                PagesSidebarVm.AddTopItem(p, p.SideBarTitle, p.ToolTip, p.PageIcon);
            }

            await PagesSidebarVm.SelectItemFromUserData(page, false);
        }

        private IModule GetStartScreenModule()
        {
            var activeModules = _componentManager.ActiveModules.ToList();
            // The fallback order is the stored start module id, then the module with id
            // "CONNECTIVITY", then the first active module.
            var startScreenModule =
                activeModules.FirstOrDefault(x => x.ModuleId.Equals(_visualElementsStateHandler.GetStartScreenModule()))
                ?? activeModules.FirstOrDefault(x => x.ModuleId.Equals("CONNECTIVITY"));
            if (startScreenModule == null)
            {
                startScreenModule = activeModules.First();
            }

            return startScreenModule;
        }

        private void ComponentManager_ModulesChanged(object sender, EventArgs e)
        {
            // The handler body is marshalled to the UI thread before rebuilding the bound sidebar
            // items. If the shown module is no longer active, the start module is chosen again,
            // and that task is not awaited.
            Execute.OnUIThread(() =>
            {
                InitializeSidebarTopItems();
                if (!_componentManager.ActiveModules.Contains(_module))
                {
                    _ = SelectStartModule();
                }
            });
        }

        public async Task HandleAsync(RequestCurrentItemRefreshEvent message, CancellationToken cancellationToken)
        {
            // Compares exact runtime types; the message's item only rebuilds the pages sidebar and
            // does not replace _itemModelContainer.
            if (message.ModuleType == _module.GetType())
            {
                await UpdatePagesSidebar(message.Item, ActivePage?.Page);
            }
        }

        public async Task HandleAsync(SelectPageMessage message, CancellationToken cancellationToken)
        {
            await ChangePage(message?.Page);
        }

        public async Task HandleAsync(SelectModuleEvent message, CancellationToken cancellationToken)
        {
            // Matches by ModuleId among active modules only; unknown ids are ignored.
            var module = _componentManager?.ActiveModules?.ToList()?.Find(m => m.ModuleId.Equals(message?.ModuleId));
            if (module != null)
            {
                await ChangeModule(module);
            }
        }

        public async Task HandleAsync(SelectItemMessage message, CancellationToken cancellationToken)
        {
            if (message.Item == null)
            {
                return;
            }

            // Only items whose type is defined in the current module's assembly are taken; items
            // meant for other modules are dropped.
            if (message.Item.GetType().Assembly.Equals(_module.GetType().Assembly))
            {
                await ChangeItem(message.Item);
            }
        }

        public async Task HandleAsync(SideBarItemSelectedEvent message, CancellationToken cancellationToken)
        {
            // Both checks run independently: a page selection changes the page, and a module
            // selection changes the module.
            if (message?.SelectedItem is IPage selectedPage)
            {
                await ChangePage(selectedPage);
            }

            if (message?.SelectedItem is IModule selectedModule)
            {
                await ChangeModule(selectedModule);
            }
        }
    }
}
