/*
 * Document view for a CANopen device that builds a tab bar from the device's user menu. The tabs
 * are process-data signals, PDO configuration, an SRDO tab when the device has an SRDO service,
 * and one tab per composite parameter group. Changing the tab deactivates the old tab item,
 * activates the new one, then tells the attached observers the tab and its selected tree item. A
 * new device rebuilds every tab. The device's sensor-disposing event clears them, which unhooks
 * handlers and disposes the tab items and the variable provider.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.CanOpen;
    using Ralrarex.Common.Devices.DeviceMenu;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.Notifications;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.Utils;
    using Ralrarex.Visuals.Services.BusyIndicator;
    using Ralrarex.Visuals.UserControls.CanOpen;
    using Ralrarex.Visuals.UserControls.DeviceTable.CanOpen;
    using Ralrarex.Visuals.UserControls.DeviceTable.Common;
    using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
    using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
    using Ralrarex.Visuals.UserControls.ViewModels;
    using Caliburn.Micro;
    using MoreLinq;
    using Nito.AsyncEx;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Ralrarex.Visuals.Utils;

    public class CanOpenTableViewModel : DocViewModelBase, IHandleTabsOnMyOwn, INeedBusyIndicator,
        IGroupAware<IDependOnSelectedDataItem>, IGroupAware<IDependOnSelectedTab>
    {
        private readonly IClipboard _clipboard;
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        /// <summary>
        /// Created once and shared by every table rebuild.
        /// </summary>
        private readonly IDeviceTableColumnFactory _columnFactory = new CanOpenDeviceTableColumnFactory();
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
        private readonly IList<IDependOnSelectedDataItem> _dependOnSelectedDataItemList = new List<IDependOnSelectedDataItem>();
        private readonly IList<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();
        private ICanOpenDevice _device;
        private ITabItem _selectedMenu;
        private DeviceUserMenu _userMenu;
        /// <summary>
        /// Replaced on each rebuild and disposed when the tabs are cleared, after the tab items
        /// that were built from it.
        /// </summary>
        private SignalAdaptingTableVariableProvider _variableProvider;

        public CanOpenTableViewModel(INotificationService notificationService, IClipboard clipboard, IWindowManager windowManager,
            IDeviceMenuFactory deviceMenuFactory, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
        {
            _notificationService = notificationService;
            _clipboard = clipboard;
            _windowManager = windowManager;
            _deviceMenuFactory = deviceMenuFactory;
            _contextItemProviders = contextItemProviders;

            TabBarViewModel = new TabBarViewModel();
            // Tab clicks reach SelectedMenu only through this handler.
            TabBarViewModel.SelectedTabChanged += TabBarViewModel_SelectedTabChanged;
        }

        public ObservableCollection<IItemViewModel> Children { get; } = new();

        public TabBarViewModel TabBarViewModel { get; }

        public ITabItem SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                // The old value is kept before Set overwrites it, because it still has to be
                // deactivated and unhooked.
                var oldMenu = _selectedMenu;

                // Set returns false for an unchanged value, so choosing the same tab again neither
                // reactivates it nor notifies observers.
                if (!Set(ref _selectedMenu, value))
                {
                    return;
                }

                // AsyncContext.Run blocks until both steps finish. The old tab is therefore fully
                // deactivated before the new one is activated and before observers hear of the
                // change. For the SRDO tab, deactivation stops its timer and disposes its rows.
                AsyncContext.Run(async () =>
                {
                    if (oldMenu is IDeactivate oldSample)
                    {
                        await oldSample.DeactivateAsync(close: false);
                    }

                    if (value is IActivate newSample)
                    {
                        await newSample.ActivateAsync();
                    }
                });

                // The PropertyChanged handler moves from the old tab to the new one, so only the
                // visible tree's selection changes reach observers.
                UnsubscribePropertyChanged(oldMenu);
                SubscribePropertyChanged(value);

                // Tab observers are told first, then data-item observers get the new tab's
                // selected item.
                UpdateDependOnSelectedTab();
                UpdateDependOnSelectedDataItem();
            }
        }

        public void Attach(IDependOnSelectedDataItem instance)
        {
            // Unlike tab observers, a new data-item observer gets nothing until the selection next
            // changes.
            _dependOnSelectedDataItemList.Add(instance);
        }

        public void Detach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItemList.Remove(instance);
        }

        public void Attach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Add(instance);
            // A new tab observer is given the current tab right away, which may be null before any
            // device is loaded.
            instance.SetTab(SelectedMenu);
        }

        public void Detach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Remove(instance);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // A null item, an item that is not a CanOpenDevice, or the device already shown leaves
            // the tabs as they are, so reselecting the same device does not rebuild anything.
            if (!(item?.ItemModel is CanOpenDevice newDevice) || _device == newDevice)
            {
                return;
            }

            if (_device != null)
            {
                // Unhooks the previous device so its disposal can no longer clear the tabs of the
                // new device.
                _device.SensorDisposingEvent -= OnSensorDisposingEvent;
            }

            _device = newDevice;
            _device.SensorDisposingEvent += OnSensorDisposingEvent;

            // A null menu makes UpdateTable stop after clearing, which leaves the view empty.
            _userMenu = _deviceMenuFactory.CreateMenu(_device);

            UpdateTable();
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is Pages.CanOpenTablePage;
        }

        private void SubscribePropertyChanged(ITabItem menu)
        {
            if (menu is ICompositeItemViewModel compositeItemViewModel)
            {
                compositeItemViewModel.PropertyChanged += SelectedMenu_PropertyChanged;
            }
        }

        private void UnsubscribePropertyChanged(ITabItem menu)
        {
            if (menu is ICompositeItemViewModel compositeItemViewModel)
            {
                compositeItemViewModel.PropertyChanged -= SelectedMenu_PropertyChanged;
            }
        }
        
        private void SelectedMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the tree's SelectedItem resend the data item; other property changes
            // are ignored.
            if (e.PropertyName == nameof(ItemTreeTabViewModel.SelectedItem))
            {
                UpdateDependOnSelectedDataItem();
            }
        }

        private void UpdateDependOnSelectedTab()
        {
            _dependOnSelectedTabList.ForEach(x => x.SetTab(SelectedMenu));
        }

        private void UpdateDependOnSelectedDataItem()
        {
            _dependOnSelectedDataItemList
                .ForEach(x => x.SetItem((_selectedMenu as ICompositeItemViewModel as IHaveSelectedItem)?.SelectedItem as IHaveDataItem));
        }
        
        private void OnSensorDisposingEvent(object sender, System.EventArgs e)
        {
            ClearTabs();
        }

        private void UpdateTable()
        {
            // Old tabs are disposed before the new ones are built. A device without a menu is left
            // with no tabs.
            ClearTabs();
            if (_userMenu == null)
            {
                return;
            }

            // A new provider is built each time from the current device's variables and signals.
            _variableProvider = new SignalAdaptingTableVariableProvider(_device.Variables, _device.GetSignals());

            var itemFactory = new TableItemFactory(_variableProvider, _device, null, new NullChangeTrackerManager(),
                _notificationService, _clipboard, _columnFactory, contextItemProviders: _contextItemProviders);

            // The tab order is signals, PDO, the optional SRDO tab, then parameters. Tabs cannot
            // be empty at First(), because the signals and PDO tabs are always added.
            AddSignalsTab(itemFactory);
            AddPdoConfigTab();
            AddSrdoTab();
            AddParametersTabs(itemFactory);

            // Selecting the first tab raises SelectedTabChanged, which activates that tab through
            // SelectedMenu.
            TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.First();
        }

        private void ClearTabs()
        {
            TabBarViewModel.Tabs.ForEach(x => UnsubscribePropertyChanged(x.TabItem));
            TabBarViewModel.Tabs.ForEach(x =>
            {
                if (x.TabItem is System.IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }); // we must keep this separated from previous statement
            TabBarViewModel.Clear();

            // The null check covers clearing before any table has been built.
            _variableProvider?.Dispose();
        }

        private void AddSignalsTab(ITableItemFactory itemFactory)
        {
            // Only the first composite view model built from the process-data menu becomes the
            // signals tab.
            var itemTreeViewModel = itemFactory.Create(_userMenu.ProcessDataMenu).FirstOfType<ICompositeItemViewModel>();
            TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(itemTreeViewModel)));
        }

        private void AddPdoConfigTab()
        {
            var pdoConfigurator = new PdoConfiguratorViewModel(_device.PdoConfigurationService,
                _notificationService, _windowManager);
            pdoConfigurator.Initialize();
            TabBarViewModel.AddTab(new TabViewModel(pdoConfigurator));
        }

        private void AddSrdoTab()
        {
            // Devices without an SRDO service get no SRDO tab, so the positions of the parameter
            // tabs depend on the device.
            if (_device.SrdoService == null)
            {
                return;
            }

            var srdoConfigurator = new CanOpenSrdoViewModel(_device.SrdoService);
            TabBarViewModel.AddTab(new TabViewModel(srdoConfigurator));
        }

        private void AddParametersTabs(ITableItemFactory itemFactory)
        {
            // One parameter menu may yield several items. Only the composite ones become tabs, one
            // tab each, in the order they come.
            _userMenu.DefaultParameterMenu.Parameters
                .SelectMany(x => itemFactory.Create(x)).OfType<ICompositeItemViewModel>().ToList()
                .ForEach(x => TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(x))));
        }

        private void TabBarViewModel_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // A null selected tab sets SelectedMenu to null, which deactivates and unhooks the
            // previous tab item and sends null to observers.
            SelectedMenu = TabBarViewModel.SelectedTab?.TabItem;
        }
    }
}
