/*
 * Builds a tabbed table view of a J1939 device's parameters and signals, and tracks edits made in
 * it. UpdateCurrentItem takes a new device, listens for its disposal and calls UpdateTable.
 * UpdateTable resets change tracking, rebuilds the variable provider and item factory, adds one
 * tab per composite parameter item plus one signals tab, and selects the first tab. Choosing a tab
 * sets SelectedMenu, which deactivates the old tab, activates the new one, moves the
 * PropertyChanged handler and pushes the tab and its selected data item to attached observers.
 */
#nullable disable

using System.Collections.ObjectModel;
using System.ComponentModel;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.J1939;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939
{
    public class J1939TableViewModel : DocViewModelBase, IHandleTabsOnMyOwn, INeedBusyIndicator, IHaveChangeTracker, IDisposable, IGroupAware<IDependOnSelectedDataItem>, IGroupAware<IDependOnSelectedTab>
    {
        /// <summary>
        /// The same tracker is exposed through ChangeTracker and wrapped by the manager, which
        /// UpdateTable resets on every rebuild and Dispose disposes.
        /// </summary>
        private readonly ChangeTracker _changeTracker;
        private readonly ChangeTrackerManager _changeTrackerManager;
        private readonly IClipboard _clipboard;
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Each entry receives the current tab's selected data item through
        /// UpdateDependOnSelectedDataItem.
        /// </summary>
        private readonly IList<IDependOnSelectedDataItem> _dependOnSelectedDataItemList = new List<IDependOnSelectedDataItem>();
        private readonly IList<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();
        private readonly IDeviceTableColumnFactory _deviceTableColumnFactory = new J1939DeviceTableColumnFactory();
        private IJ1939Device _device;
        private ITabItem? _selectedMenu;
        private ITableVariableProvider _variableProvider;

        public ObservableCollection<IItemViewModel> Children { get; } = new();

        public J1939TableViewModel(
            IClipboard clipboard,
            IDeviceMenuFactory deviceMenuFactory,
            INotificationService notificationService)
        {
            _clipboard = clipboard;
            TabBarViewModel = new TabBarViewModel();
            TabBarViewModel.SelectedTabChanged += TabBarViewModel_SelectedTabChanged;
            _deviceMenuFactory = deviceMenuFactory;
            _notificationService = notificationService;
            _changeTracker = new ChangeTracker();
            _changeTrackerManager = new ChangeTrackerManager(_changeTracker);
        }

        public TabBarViewModel TabBarViewModel { get; }

        public ITabItem? SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                var oldMenu = _selectedMenu;
                // When Set reports no change, re-selecting the current tab skips activation and
                // observer updates.
                if (!Set(ref _selectedMenu, value))
                    return;

                // AsyncContext.Run blocks until both awaits finish, so the old tab is fully
                // deactivated before the new one activates and before observers are updated.
                AsyncContext.Run(async () =>
                {
                    if (oldMenu is IDeactivate d)
                        await d.DeactivateAsync(false);

                    if (value is IActivate a)
                        await a.ActivateAsync();
                });
                // Moving the handler keeps SelectedItem notifications coming only from the tab now
                // shown.
                UnsubscribePropertyChanged(oldMenu);
                SubscribePropertyChanged(value);
                UpdateDependOnSelectedTab();
                UpdateDependOnSelectedDataItem();
            }
        }

        public IChangeTracker ChangeTracker => _changeTracker;

        public void Dispose()
        {
            _changeTrackerManager.Dispose();
        }

        public void Attach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItemList.Add(instance);
        }

        public void Detach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItemList.Remove(instance);
        }

        public void Attach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Add(instance);
            // A new tab observer gets the current tab at once, while data-item observers only hear
            // of the next change.
            instance.SetTab(SelectedMenu);
        }

        public void Detach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Remove(instance);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item?.ItemModel is not IJ1939Device device)
                return;

            // The same device instance keeps its tabs, and items that are not IJ1939Device were
            // already ignored above.
            if (_device == device)
                return;

            // The previous device is unhooked so that its disposal no longer clears the new
            // device's tabs.
            if (_device != null)
                _device.SensorDisposingEvent -= OnSensorDisposingEvent;

            _device = device;
            _device.SensorDisposingEvent += OnSensorDisposingEvent;

            UpdateTable();
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is J1939TablePage;
        }

        private void SubscribePropertyChanged(ITabItem? menu)
        {
            if (menu is ICompositeItemViewModel c)
                c.PropertyChanged += SelectedMenu_PropertyChanged;
        }

        private void UnsubscribePropertyChanged(ITabItem? menu)
        {
            if (menu is ICompositeItemViewModel c)
                c.PropertyChanged -= SelectedMenu_PropertyChanged;
        }

        private void SelectedMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the tab do not reach data-item observers.
            if (e.PropertyName == nameof(ICompositeItemViewModel.SelectedItem))
                UpdateDependOnSelectedDataItem();
        }

        private void UpdateDependOnSelectedTab()
        {
            _dependOnSelectedTabList.ForEach(x => x.SetTab(SelectedMenu));
        }

        private void UpdateDependOnSelectedDataItem()
        {
            // SetItem receives null when no tab is selected, when the tab has no selected item, or
            // when that item is not an IHaveDataItem.
            _dependOnSelectedDataItemList.ForEach(x => x.SetItem((_selectedMenu as ICompositeItemViewModel as IHaveSelectedItem)?.SelectedItem as IHaveDataItem));
        }

        private void OnSensorDisposingEvent(object sender, EventArgs e)
        {
            ClearTabs();
        }

        private void UpdateTable()
        {
            // The reset comes before AddParametersTab registers the new parameter items through
            // InitTracking.
            _changeTrackerManager.Reset();
            
            // ClearTabs also disposes the previous variable provider before a new one is assigned
            // below.
            ClearTabs();

            var deviceMenu = _deviceMenuFactory.CreateMenu(_device);
            _variableProvider = new SignalAdaptingTableVariableProvider(_device.Variables, _device.GetSignals());
            var tableItemFactory = new J1939TableItemFactory(
                _variableProvider,
                _device,
                null,
                _changeTrackerManager,
                _notificationService,
                _clipboard,
                _deviceTableColumnFactory);

            // Parameter tabs come first, so the first tab is the first parameter group and the
            // signals tab is last.
            AddParametersTab(deviceMenu, tableItemFactory);
            AddSignalsTab(deviceMenu, tableItemFactory);

            // AddSignalsTab always adds a tab or throws, so Tabs is not empty when First runs
            // here.
            TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.First();
        }
        
        private void ClearTabs()
        {
            // Handlers are removed before disposal so disposed tab items cannot call
            // SelectedMenu_PropertyChanged.
            TabBarViewModel.Tabs.ForEach(x => { UnsubscribePropertyChanged(x.TabItem); });
            TabBarViewModel.Tabs.ForEach(x => (x.TabItem as IDisposable)?.Dispose());
            TabBarViewModel.Clear();
            (_variableProvider as IDisposable)?.Dispose();
        }

        private void AddSignalsTab(DeviceUserMenu deviceMenu, J1939TableItemFactory tableItemFactory)
        {
            // Only the first composite item built from the process data menu becomes the signals
            // tab, and First throws if there is none.
            var signalsTree = tableItemFactory.Create(deviceMenu.ProcessDataMenu, null)
                .OfType<ICompositeItemViewModel>()
                .First();

            TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(signalsTree)));
        }

        private void AddParametersTab(DeviceUserMenu deviceMenu, ITableItemFactory tableItemFactory)
        {
            var parameters = deviceMenu.DefaultParameterMenu.Parameters
                .SelectMany(x => tableItemFactory.Create(x, null))
                .ToArray()
                .OfType<ICompositeItemViewModel>();

            foreach (var parameter in parameters)
            {
                // Each parameter group is registered on its own, while the signals tree is never
                // passed to InitTracking.
                _changeTrackerManager.InitTracking(new[] { parameter });
                TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(parameter)));
            }
        }

        private void TabBarViewModel_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // A null SelectedTab gives a null SelectedMenu, which deactivates the old tab and
            // hands null to observers.
            SelectedMenu = TabBarViewModel.SelectedTab?.TabItem;
        }
    }
}
