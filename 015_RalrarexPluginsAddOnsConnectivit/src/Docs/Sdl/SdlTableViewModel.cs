/*
 * Shows an SDL sensor's parameters as a tab bar, one tab per composite parameter item.
 * UpdateCurrentItem picks up the sensor, listens for its disposal and rebuilds the tabs, and
 * disposal of the sensor clears them again. Choosing a tab sets SelectedMenu, which deactivates
 * the previous tab and activates the new one. Edits are not tracked, because the item factory gets
 * a NullChangeTrackerManager.
 */
#nullable disable

using System.Collections.ObjectModel;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Sdl;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.SDL;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Sdl
{
    public class SdlTableViewModel : DocViewModelBase, IHandleTabsOnMyOwn, INeedBusyIndicator
    {
        private readonly IClipboard _clipboard;
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        private readonly INotificationService _notificationService;
        private readonly IDeviceTableColumnFactory _deviceTableColumnFactory = new SdlDeviceTableColumnFactory();

        private ISdlSensor _device;
        private ITabItem? _selectedMenu;
        private ITableVariableProvider _variableProvider;

        public ObservableCollection<IItemViewModel> Children { get; } = new();

        public SdlTableViewModel(
            IClipboard clipboard,
            INotificationService notificationService,
            IDeviceMenuFactory deviceMenuFactory)
        {
            _clipboard = clipboard;
            _notificationService = notificationService;
            _deviceMenuFactory = deviceMenuFactory;
            TabBarViewModel = new TabBarViewModel();
            TabBarViewModel.SelectedTabChanged += TabBarViewModel_SelectedTabChanged;
        }

        public override int SortingIndex => 2;

        public TabBarViewModel TabBarViewModel { get; }

        public ITabItem? SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                var oldMenu = _selectedMenu;
                // When Set reports no change, selecting the same tab again skips deactivation and
                // activation.
                if (!Set(ref _selectedMenu, value))
                    return;

                // AsyncContext.Run blocks until the old tab is deactivated and the new one
                // activated.
                AsyncContext.Run(async () =>
                {
                    if (oldMenu is IDeactivate d)
                        await d.DeactivateAsync(false);

                    if (value is IActivate a)
                        await a.ActivateAsync();
                });
            }
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Items that are not ISdlSensor leave the current device and tabs untouched.
            if (item?.ItemModel is not ISdlSensor device)
                return;

            // There is no same-device check, so selecting the same sensor again rebuilds every
            // tab; unhooking first keeps the handler from being attached twice.
            if (_device != null)
                _device.SensorDisposingEvent -= OnSensorDisposingEvent;

            _device = device;
            _device.SensorDisposingEvent += OnSensorDisposingEvent;

            UpdateTable();
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SdlTablePage;
        }

        private void OnSensorDisposingEvent(object sender, EventArgs e)
        {
            ClearTabs();
        }

        private void UpdateTable()
        {
            ClearTabs();
            AddParameterTabs();
            // No tab is selected if none was added, for example when CreateMenu returned null or no
            // parameter produced a composite item.
            TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.FirstOrDefault();
        }

        private void ClearTabs()
        {
            // Only disposable tab items are disposed before the bar is emptied.
            TabBarViewModel.Tabs.ForEach(x => (x.TabItem as IDisposable)?.Dispose());
            TabBarViewModel.Clear();
            (_variableProvider as IDisposable)?.Dispose();
        }

        private void AddParameterTabs()
        {
            var deviceMenu = _deviceMenuFactory.CreateMenu(_device);

            // A null menu leaves the tab bar empty and builds no new variable provider.
            if (deviceMenu is null)
                return;

            _variableProvider = new SignalAdaptingTableVariableProvider(_device.Variables, _device.GetSignals());

            // The null manager means parameter edits in these tabs are not tracked.
            var itemFactory = new TableItemFactory(
                _variableProvider,
                _device,
                null,
                new NullChangeTrackerManager(),
                _notificationService,
                _clipboard,
                _deviceTableColumnFactory,
                null);
            
            // Tabs follow the parameter order, and items that are not composites get no tab.
            deviceMenu.DefaultParameterMenu.Parameters
                .SelectMany(x => itemFactory.Create(x, null))
                .ToArray()
                .OfType<ICompositeItemViewModel>()
                .ForEach(x => { TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(x))); });
        }

        private void TabBarViewModel_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // A null SelectedTab, as after ClearTabs, clears SelectedMenu and deactivates the
            // previous tab.
            SelectedMenu = TabBarViewModel.SelectedTab?.TabItem;
        }
    }
}
