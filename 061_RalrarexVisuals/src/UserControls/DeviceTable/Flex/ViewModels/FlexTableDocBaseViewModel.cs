/*
 * Base view model for a flex device document that shows the device's parameter menu as tabs. When
 * the current item changes and the subclass asks for a refresh, all tabs are disposed and rebuilt
 * from the default parameter menu, one tab per composite item, and the first tab is selected.
 * Selecting a tab deactivates the old one, activates the new one, moves the property-change
 * subscription to it, and pushes the new tab and its selected data item to attached dependents.
 * Subclasses supply the device menu, the description, the variable provider, the sensor and the
 * device-present flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using MoreLinq;
using Nito.AsyncEx;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;

public abstract class FlexTableDocBaseViewModel : DocViewModelBase, IHandleTabsOnMyOwn, INeedBusyIndicator, IGroupAware<IDependOnSelectedDataItem>, IGroupAware<IDependOnSelectedTab>
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<FlexTableDocBaseViewModel>.Create();
    private readonly IList<IDependOnSelectedDataItem> _dependOnSelectedDataItemList = new List<IDependOnSelectedDataItem>();
    private readonly IList<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();
    private readonly IClipboard _clipboard;
    private readonly INotificationService _notificationService;
    private ITabItem _selectedMenu;

    public abstract bool HasDevice { get; }

    public ObservableCollection<IItemViewModel> Children { get; } = new();

    protected FlexTableDocBaseViewModel(IClipboard clipboard, INotificationService notificationService)
    {
        _clipboard = clipboard;
        _notificationService = notificationService;
        TabBarViewModel = new TabBarViewModel();
        TabBarViewModel.SelectedTabChanged += TabBarViewModel_SelectedTabChanged;
    }

    public TabBarViewModel TabBarViewModel { get; }

    public ITabItem SelectedMenu
    {
        get => _selectedMenu;
        set
        {
            var oldMenu = _selectedMenu;
            // Set returns false when the value is unchanged, so selecting the same tab again does
            // nothing.
            if (!this.Set(ref _selectedMenu, value))
            {
                return;
            }

            // AsyncContext.Run blocks until the old tab is deactivated and then the new one
            // activated, before the subscriptions and dependents are updated.
            AsyncContext.Run(async () =>
            {
                if (oldMenu is Caliburn.Micro.IDeactivate deactivateTab)
                {
                    await deactivateTab.DeactivateAsync(false);
                }

                if (value is Caliburn.Micro.IActivate activateTab)
                {
                    await activateTab.ActivateAsync();
                }
            });
            
            // Only the selected tab is watched, so only its SelectedItem changes reach the
            // data-item dependents.
            UnsubscribePropertyChanged(oldMenu);
            SubscribePropertyChanged(value);

            UpdateDependOnSelectedTab();
            UpdateDependOnSelectedDataItem();
        }
    }

    protected abstract DeviceUserMenu GetDeviceMenu();

    protected abstract RefreshNeeded HandleCurrentItemChanged(IItemModelContainer item);
    protected abstract ITableVariableProvider GetVariableProvider();
    protected abstract FlexDescription GetDeviceDescription();

    protected abstract ISensor GetSensorForItemFactory(ITableVariableProvider variableProvider);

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
        // A newly attached tab dependent gets the current tab at once. Data-item dependents
        // receive an item only on the next change.
        instance.SetTab(SelectedMenu);
    }

    public void Detach(IDependOnSelectedTab instance)
    {
        _dependOnSelectedTabList.Remove(instance);
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // The subclass decides from the new item whether the table must be rebuilt.
        if (HandleCurrentItemChanged(item) == RefreshNeeded.No)
        {
            return;
        }

        UpdateTable();
    }

    protected void ClearTabs()
    {
        // Handlers are removed before disposal so that disposed tab items no longer call back into
        // this view model.
        TabBarViewModel.Tabs.ForEach(x => UnsubscribePropertyChanged(x.TabItem));
        TabBarViewModel.Tabs.ForEach(x => (x.TabItem as IDisposable)?.Dispose());
        TabBarViewModel.Clear();
    }

    private void SubscribePropertyChanged(ITabItem menu)
    {
        if (menu is ICompositeItemViewModel viewModel)
        {
            viewModel.PropertyChanged += SelectedMenu_PropertyChanged;
        }
    }

    private void UnsubscribePropertyChanged(ITabItem menu)
    {
        if (menu is ICompositeItemViewModel viewModel)
        {
            viewModel.PropertyChanged -= SelectedMenu_PropertyChanged;
        }
    }

    private void SelectedMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ICompositeItemViewModel.SelectedItem))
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
        // The item is null when no tab is selected, when the tab is not composite, or when its
        // selected item does not implement IHaveDataItem.
        _dependOnSelectedDataItemList.ForEach(x => x.SetItem((_selectedMenu as ICompositeItemViewModel)?.SelectedItem as IHaveDataItem));
    }

    private void UpdateTable()
    {
        ClearTabs();
        AddParametersTab();

        // First throws InvalidOperationException if AddParametersTab produced no tab.
        TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.First();
    }

    private void AddParametersTab()
    {
        var deviceTableColumnFactory = new FlexDeviceTableColumnFactory(GetColumnIndexText());
        var variableProvider = GetVariableProvider();
        var sensor = GetSensorForItemFactory(variableProvider);
        // Built with no pinning context, a NullChangeTrackerManager, and a column factory whose
        // index header depends on the protocol.
        var itemFactory = new FlexTableItemFactory(
            variableProvider, sensor, null, new NullChangeTrackerManager(), _notificationService, _clipboard, deviceTableColumnFactory, HasDevice);
        var menuItem = GetDeviceMenu().DefaultParameterMenu.Parameters;

        // Items are created for every parameter and materialized before filtering. Only composite
        // items become tabs, each wrapped in an ItemTreeTabViewModel.
        menuItem
            .SelectMany(x => itemFactory.Create(x, null))
            .ToArray()
            .OfType<ICompositeItemViewModel>()
            .ForEach(x => TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(x))));
    }

    private void TabBarViewModel_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
        // With no selected tab this sets SelectedMenu to null, which deactivates the previous tab.
        SelectedMenu = TabBarViewModel.SelectedTab?.TabItem;
    }

    private string GetColumnIndexText()
    {
        // Maps the protocol to the index column header, e.g. ModBus gives "FUNCTION CODE". Null
        // and CanOpen share "ADDRESS", and unlisted protocols get "INDEX".
        return GetDeviceDescription().DeviceDescription.ProtocolType switch
        {
            FlexProtocolType.Null => "ADDRESS",
            FlexProtocolType.ITask => "SLOT-INDEX",
            FlexProtocolType.CanOpen => "ADDRESS",
            FlexProtocolType.ModBus => "FUNCTION CODE",
            FlexProtocolType.ProfiNET => "COMMAND",
            _ => "INDEX"
        };
    }
}
