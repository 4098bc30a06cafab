/*
 * Builds the connectivity item selector with four root items in a fixed order: the
 * manage-connections button, connected devices, unconfigured ProfiNet devices and connection
 * history. The constructor builds the tree once, after storing the dependencies that BuildTree
 * reads. The button is wired to TreeIconButtonAction, which selects the item and publishes a
 * message to show its page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Ralrarex.Common.App;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class ItemSelectorBuilder : ItemSelectorBuilderBase
    {
        private readonly ICoreServices _coreServices;

        private readonly IDeviceItemSelectorViewModelFactory _deviceItemSelectorViewModelFactory;

        private readonly IDeviceManager _deviceManager;

        private readonly IEventAggregator _eventAggregator;

        private readonly IConnectionHistoryService _historyStorageService;

        private readonly IPageManager _pageManager;

        private ManageConnectionsViewModel _manageConnectionsViewModel;

        private ConnectedDevicesItem _selectorRoot;

        private UnconfiguredProfinetDevicesItem _unconfiguredProfinetDevices;

        private ConnectionHistoryViewModel _connectionHistoryViewModel;


        public ItemSelectorBuilder(ICoreServices coreServices, IDeviceManager deviceManager,
       IConnectionHistoryService historyStorageService, IPageManager pageManager,
       IDeviceItemSelectorViewModelFactory deviceItemSelectorViewModelFactory)
        {
            // Core services, page manager, device manager and history service are required and
            // throw ArgumentNullException when null.
            _coreServices = coreServices ?? throw new ArgumentNullException(nameof(coreServices));
            _pageManager = pageManager ?? throw new ArgumentNullException(nameof(pageManager));
            _deviceItemSelectorViewModelFactory = deviceItemSelectorViewModelFactory;
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _historyStorageService = historyStorageService ?? throw new ArgumentNullException(nameof(historyStorageService));
            _eventAggregator = coreServices.EventAggregator;
            // ItemSelector has to exist before BuildTree, which clears and fills it.
            ItemSelector = new ItemSelectorViewModel(coreServices.EventAggregator) { ShowFilterBox = true };
            BuildTree();
        }

        public override IItemSelectorItemViewModel GetDefaultItem()
        {
            // With at least one workstation sub device the connected devices root is the default
            // item; otherwise it is the manage-connections button.
            return (_deviceManager.Workstation.SubDevices.Any() ? _selectorRoot : (IItemSelectorItemViewModel)_manageConnectionsViewModel);
        }

        private void BuildTree()
        {
            ItemSelector.ClearItems();
            // The button has no item model, and its page type is what TreeIconButtonAction later
            // searches for.
            _manageConnectionsViewModel = new ManageConnectionsViewModel(null, TreeIconButtonAction, typeof(ManageConnectionsPage), _pageManager);

            _selectorRoot = new ConnectedDevicesItem(_deviceManager, _deviceItemSelectorViewModelFactory) { FontWeightBold = true };
            _unconfiguredProfinetDevices = new UnconfiguredProfinetDevicesItem(_deviceManager, _deviceItemSelectorViewModelFactory) { FontWeightBold = true };
            _connectionHistoryViewModel = new ConnectionHistoryViewModel(_historyStorageService, _coreServices) { Margin = new System.Windows.Thickness(0, 8, 0, 0) };


            // The order of these calls is the order in which the root items appear.
            ItemSelector.AddRootItem(_manageConnectionsViewModel);
            ItemSelector.AddRootItem(_selectorRoot);
            ItemSelector.AddRootItem(_unconfiguredProfinetDevices);
            ItemSelector.AddRootItem(_connectionHistoryViewModel);
        }

        private Task TreeIconButtonAction(ItemSelectorStringButtonViewModel itemSelectorVm, Type type)
        {
            ItemSelector.SelectItem(itemSelectorVm);
            // Only a page whose runtime type equals the requested type matches, so a subclass page
            // is not picked. With no match a completed task is returned and only the selection
            // changes.
            var page = _pageManager.GetPagesForItem(itemSelectorVm).FirstOrDefault(p => p.GetType() == type);
            return page != null ? _eventAggregator.PublishOnCurrentThreadAsync(new SelectPageMessage(page)) : Task.CompletedTask;
        }
    }
}
