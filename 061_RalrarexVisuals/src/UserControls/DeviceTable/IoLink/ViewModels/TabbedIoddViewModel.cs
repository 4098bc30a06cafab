/*
 * Builds a tabbed view of an IO-Link device description. Each time MenuSet is assigned, it
 * discards the current tabs and rebuilds them from a device menu created for the connected sensor,
 * or for the IODD when no sensor was given. Tabs are added in a fixed order: process data in and
 * out viewers (only with a generator and matching IODD data), one tree tab per composite parameter
 * menu, the events tab when a sensor exists, and favorites last. Menus holds the view models used
 * for change tracking, pinning and expansion memory, while TabBarViewModel holds the matching
 * tabs. Both are cleared and refilled in the same pass. Selection flows from the tab bar into
 * SelectedMenu, and that menu's SelectedItem changes are raised again here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

/// <summary>
///     IODD view model with tab bar navigation.
/// </summary>
public class TabbedIoddViewModel : Screen, IDisposable, INotifyDisposed
{
    /// <summary>
    /// Reset before every rebuild and initialized over the finished Menus afterwards. It is
    /// disposed together with this view model.
    /// </summary>
    private readonly IChangeTrackerManager _changeTrackerManager;
    private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
    private readonly IIolDeviceMenuFactory _deviceMenuFactory;
    private readonly EventsViewModel _eventsViewModel;
    private readonly ITreeViewExpansionReminder _expansionReminder;
    /// <summary>
    /// Required. Its PhysicalFileName is the key under which tree expansion state is applied and
    /// stored, and the IODD itself is the key for pinning.
    /// </summary>
    private readonly Iodd _iodd;
    private readonly ITableItemFactory _itemFactory;
    /// <summary>
    /// Created once in the constructor and re-added on every rebuild. Clear skips it, so only
    /// Dispose releases it.
    /// </summary>
    private readonly PinnedItemsMenuViewModel _pinnedItemsViewModel;
    private readonly IPinningContext _pinningContext;
    private readonly IPinningService _pinningService;
    private readonly IProcessDataItemGenerator _processDataItemGenerator;
    /// <summary>
    /// May be null. It decides which menu factory overload runs, whether the events tab exists and
    /// whether condition variables can be resolved. It is also passed to the viewers as the online
    /// flag.
    /// </summary>
    private readonly IIoLinkSensor _sensor;
    private readonly ITableVariableProvider _variableProvider;
    private MenuSet _menuSet;
    /// <summary>
    /// Name of the tab that was selected before a rebuild, so a menu with the same name can be
    /// reselected afterwards.
    /// </summary>
    private string _previousSelectedMenuName;
    /// <summary>
    /// Replaced whenever a rebuild finds input process data. Its handlers are moved from the old
    /// instance to the new one.
    /// </summary>
    private ProcessDataViewerTabItemViewModel _processDataInTabItem;
    private ProcessDataViewerTabItemViewModel _processDataOutTabItem;
    private int _selectedIndex;
    private IDeviceTableTabViewModel _selectedMenu;

    /// <summary>
    ///     Initializes a new instance of the <see cref="TabbedIoddViewModel" /> class.
    /// </summary>
    /// <param name="iodd">Iodd.</param>
    /// <param name="deviceMenuFactory">Device menu factory.</param>
    /// <param name="itemFactory">Item factory.</param>
    /// <param name="variableProvider">Variable provider.</param>
    /// <param name="pinningService">Pinning service.</param>
    /// <param name="standardValues">Iodd standard values.</param>
    /// <param name="sensor">IO-Link sensor.</param>
    /// <param name="expansionReminder">Expansion reminder.</param>
    /// <param name="changeTrackerManager">Change manager.</param>
    /// <param name="processDataItemGenerator">PDI/PDO item generator.</param>
    /// <param name="deviceTableColumnFactory">Device table column factory.</param>
    /// <param name="contextItemProviders">Context item providers.</param>
    public TabbedIoddViewModel(Iodd iodd,
        IIolDeviceMenuFactory deviceMenuFactory,
        ITableItemFactory itemFactory,
        ITableVariableProvider variableProvider,
        IPinningService pinningService,
        IIoddStandardValues standardValues,
        IIoLinkSensor sensor,
        ITreeViewExpansionReminder expansionReminder,
        IChangeTrackerManager changeTrackerManager,
        IProcessDataItemGenerator processDataItemGenerator,
        IDeviceTableColumnFactory deviceTableColumnFactory,
        IEnumerable<IDeviceTableContextItemProvider> contextItemProviders)
    {
        // Only iodd, itemFactory, pinningService and expansionReminder are rejected when null. A
        // null process data generator turns off the viewer tabs, and a null sensor turns off the
        // events tab.
        _iodd = iodd ?? throw new ArgumentNullException(nameof(iodd));
        _deviceMenuFactory = deviceMenuFactory;
        _itemFactory = itemFactory ?? throw new ArgumentNullException(nameof(itemFactory));
        _variableProvider = variableProvider;
        _pinningService = pinningService ?? throw new ArgumentNullException(nameof(pinningService));
        _sensor = sensor;
        _expansionReminder = expansionReminder ?? throw new ArgumentNullException(nameof(expansionReminder));
        _changeTrackerManager = changeTrackerManager;
        _processDataItemGenerator = processDataItemGenerator;
        _contextItemProviders = contextItemProviders;
        // One pinning context per IODD, shared with the favorites menu so that pinned items appear
        // there. Its ItemsChanged event persists the pins.
        _pinningContext = _pinningService.GetContext(iodd);
        _pinnedItemsViewModel = new PinnedItemsMenuViewModel("Favorites", _pinningContext);
        // The favorites tab uses the parameter columns built for MenuTreeType.Favorites.
        _pinnedItemsViewModel.Columns.AddValidRange(
            deviceTableColumnFactory.CreateParameterColumns(MenuTreeType.Favorites));

        if (sensor is not null)
        {
            _eventsViewModel = new EventsViewModel(sensor, standardValues);
        }

        _pinningContext.ItemsChanged += PinningContext_ItemsChanged;

        // Hooks the tab bar instance held at construction, so selecting a tab updates
        // SelectedMenu. Dispose unhooks TabBarViewModel as it stands then.
        TabBarViewModel.PropertyChanged += TabBarViewModel_PropertyChanged;
    }

    /// <summary>
    ///     Gets menu items which are displayed in tab view.
    /// </summary>
    public RangeObservableCollection<IItemViewModel> Menus { get; } = [];

    /// <summary>
    ///     Gets or sets the tab bar view model for external navigation.
    /// </summary>
    public TabBarViewModel TabBarViewModel { get; set; } = new();

    /// <summary>
    ///     Gets or sets selected index of selected tab item.
    /// </summary>
    public int SelectedIndex
    {
        get => _selectedIndex;
        set
        {
            // Assigning the same index raises no notification.
            if (value == _selectedIndex)
            {
                return;
            }

            _selectedIndex = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    ///     Gets or sets IODD menu set which is displayed in the tree view.
    /// </summary>
    public MenuSet MenuSet
    {
        get => _menuSet;
        set
        {
            // Every assignment rebuilds, even when the value is unchanged. The selected name has
            // to be read before GenerateMenus clears Menus. For example, if a tab named Diagnosis
            // was selected and the new set also has a Diagnosis menu, SelectedIndex moves to it.
            // Otherwise SelectedIndex stays at the 0 that GenerateMenus set.
            _menuSet = value;
            StorePreviousSelectedMenu();
            GenerateMenus(value);
            RestorePreviousSelectedMenu();
        }
    }

    /// <inheritdoc />
    public event EventHandler Disposed;

    /// <summary>
    ///     Gets or sets currently selected menu.
    /// </summary>
    public IDeviceTableTabViewModel SelectedMenu
    {
        get => _selectedMenu;
        set
        {
            // Moves the subscription from the old menu to the new one, so only the current menu's
            // SelectedItem changes are forwarded. SelectedItem is raised too, because it is
            // derived from the menu.
            if (_selectedMenu is not null)
            {
                _selectedMenu.PropertyChanged -= Vm_PropertyChanged;
            }

            _selectedMenu = value;

            if (_selectedMenu is not null)
            {
                _selectedMenu.PropertyChanged += Vm_PropertyChanged;
            }

            NotifyOfPropertyChange();
            NotifyOfPropertyChange(nameof(SelectedItem));
        }
    }

    /// <summary>
    ///     Gets currently selected item.
    /// </summary>
    public IHaveDataItem SelectedItem => (_selectedMenu as IHaveSelectedItem)?.SelectedItem as IHaveDataItem;

    /// <inheritdoc />
    public void Dispose()
    {
        // Expansion state is stored before Clear empties Menus, because Store receives Menus
        // itself.
        _expansionReminder?.Store(_iodd.PhysicalFileName, Menus);

        Clear();

        if (_selectedMenu is not null)
        {
            _selectedMenu.PropertyChanged -= Vm_PropertyChanged;
        }

        if (_processDataInTabItem is not null)
        {
            _processDataInTabItem.ConditionChanged -= ConditionChanged;
            _processDataInTabItem.PropertyChanged -= ProcessDataTabItem_PropertyChanged;
            _processDataInTabItem.Dispose();
        }

        if (_processDataOutTabItem is not null)
        {
            _processDataOutTabItem.ConditionChanged -= ConditionChanged;
            _processDataOutTabItem.PropertyChanged -= ProcessDataTabItem_PropertyChanged;
            _processDataOutTabItem.Dispose();
        }

        // Favorites are disposed here because Clear leaves them out.
        _pinnedItemsViewModel?.Dispose();

        _pinningContext.ItemsChanged -= PinningContext_ItemsChanged;

        TabBarViewModel.PropertyChanged -= TabBarViewModel_PropertyChanged;
        _changeTrackerManager?.Dispose();

        // Raised last, after every subscription has been removed.
        Disposed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Handles compact mode state.
    /// </summary>
    /// <param name="enableCompactMode">Compact mode.</param>
    public void HandleCompactMode(bool enableCompactMode)
    {
        // Compact mode only affects the process data viewers. The other tabs ignore it.
        if (_processDataInTabItem is not null)
        {
            _processDataInTabItem.CompactModeEnabled = enableCompactMode;
        }

        if (_processDataOutTabItem is not null)
        {
            _processDataOutTabItem.CompactModeEnabled = enableCompactMode;
        }
    }

    private void TabBarViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only SelectedTab changes are acted on. A tab whose item is not an
        // IDeviceTableTabViewModel sets SelectedMenu to null.
        if (e.PropertyName == nameof(TabBarViewModel.SelectedTab))
        {
            SelectedMenu = TabBarViewModel.SelectedTab.TabItem as IDeviceTableTabViewModel;
        }
    }

    private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Raises the selected menu's SelectedItem change on this view model, so bindings to
        // SelectedItem here update.
        if (e.PropertyName == nameof(SelectedItem))
        {
            NotifyOfPropertyChange(nameof(SelectedItem));
        }
    }

    /// <summary>
    ///     Stores name of currently selected menu.
    /// </summary>
    private void StorePreviousSelectedMenu()
    {
        // With no menus yet, the name from any earlier rebuild is kept. The same happens when the
        // entry at SelectedIndex is not an ICompositeItemViewModel.
        if (Menus.Count is 0)
        {
            return;
        }

        if (Menus[SelectedIndex] is ICompositeItemViewModel selectedMenu)
        {
            _previousSelectedMenuName = selectedMenu.Name;
        }
    }

    private void RestorePreviousSelectedMenu()
    {
        // The first menu whose name matches wins. With no match, SelectedIndex is left as
        // GenerateMenus set it.
        var restoredMenu = Menus.FirstOrDefault(i => i.Name == _previousSelectedMenuName);

        if (restoredMenu is not null)
        {
            SelectedIndex = Menus.IndexOf(restoredMenu);
        }
    }

    private void Clear()
    {
        // Favorites are excluded by reference because the same instance is re-added on every
        // rebuild. All other disposable menus are disposed before the collection is emptied.
        foreach (var disposable in Menus.OfType<IDisposable>().Where(d => !ReferenceEquals(d, _pinnedItemsViewModel)))
        {
            disposable.Dispose();
        }

        Menus.Clear();
        // The tab bar is emptied together with Menus so the two stay in step.
        TabBarViewModel.Clear();
    }

    private void GenerateMenus(MenuSet menuSet)
    {
        Clear();

        _changeTrackerManager.Reset();

        // A menu built from the live sensor is preferred over one built from the static IODD.
        var deviceMenu = _sensor is not null
            ? _deviceMenuFactory.CreateMenu(_sensor)
            : _deviceMenuFactory.CreateMenu(_iodd);

        // The lookup key is the enum member's name in invariant upper case, so a member printed as
        // Abc is looked up as ABC.
        var menuName = menuSet.ToString().ToUpperInvariant();

        // When the set is missing, the method returns after Clear. No tabs remain, not even
        // favorites, and tracking is not initialized.
        if (!deviceMenu.ParameterMenuSets.TryGetValue(menuName, out var menu))
        {
            return;
        }

        // The viewers are built before the parameter menus, so their tabs and Menus entries come
        // first. Only viewers that exist get a tab.
        if (_processDataItemGenerator is not null)
        {
            GenerateViewerMenus(deviceMenu);
            _processDataInTabItem?.Do(x => TabBarViewModel.AddTab(new TabViewModel(x)));
            _processDataOutTabItem?.Do(x => TabBarViewModel.AddTab(new TabViewModel(x)));
        }

        // One parameter may yield several items, and only composite items become top-level tabs.
        // ToArray makes pinning, expansion and the tabs all work on the same instances.
        var generatedMenus = menu.Parameters.SelectMany(x => _itemFactory.Create(x)).OfType<ICompositeItemViewModel>().ToArray();

        Menus.AddRange(generatedMenus);

        foreach (var generatedMenu in generatedMenus)
        {
            TabBarViewModel.AddTab(new TabViewModel(new ItemTreeTabViewModel(generatedMenu)));
        }

        // Pinning and remembered expansion are applied to the new menus once their tabs exist.
        _pinningService.ApplyPinning(_iodd, generatedMenus);
        _expansionReminder.Apply(_iodd.PhysicalFileName, generatedMenus);

        // Selecting the first tab goes through TabBarViewModel_PropertyChanged and sets
        // SelectedMenu.
        SelectedIndex = 0;

        // Select first tab
        TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.FirstOrDefault();

        // The events tab and the favorites tab are appended after the first tab is selected, so
        // they follow every other tab.
        if (_eventsViewModel is not null)
        {
            TabBarViewModel.AddTab(new TabViewModel(_eventsViewModel));
        }

        Menus.Add(_pinnedItemsViewModel);
        TabBarViewModel.AddTab(new TabViewModel(_pinnedItemsViewModel));

        // Tracking covers everything in Menus, including the viewers and favorites.
        _changeTrackerManager.InitTracking(Menus);
    }

    private void GenerateViewerMenus(DeviceUserMenu deviceMenu)
    {
        // Process data variables are fetched once and shared by both viewers.
        var vars = _variableProvider.GetProcessDataVariables().ToArray();

        if (_iodd.ProcessDataIn.Any())
        {
            var pdiViewerObjects = _processDataItemGenerator.GeneratePdiObjectDictionary(deviceMenu);
            // The condition variable name is read from the key of the first entry in the generated
            // dictionary.
            var variableName = pdiViewerObjects.FirstOrDefault().Key.Variable;
            var variable = GetConditionVariable(variableName);

            // The old viewer's handlers are removed before it is replaced, so it no longer pushes
            // condition or property changes here.
            if (_processDataInTabItem is not null)
            {
                _processDataInTabItem.ConditionChanged -= ConditionChanged;
                _processDataInTabItem.PropertyChanged -= ProcessDataTabItem_PropertyChanged;
            }

            // The second-to-last argument tells the viewer whether a live sensor is present.
            _processDataInTabItem = new ProcessDataViewerTabItemViewModel(
                "PDIs",
                _iodd.ProcessDataIn.Enumerate(),
                pdiViewerObjects,
                vars,
                variable,
                _changeTrackerManager,
                _sensor is not null,
                _contextItemProviders);

            _processDataInTabItem.ConditionChanged += ConditionChanged;
            _processDataInTabItem.PropertyChanged += ProcessDataTabItem_PropertyChanged;

            Menus.Add(_processDataInTabItem);
        }

        if (_iodd.ProcessDataOut.Any())
        {
            // Same steps as for the input data, using the output dictionary and the PDO viewer.
            var pdoViewerObjects = _processDataItemGenerator.GeneratePdoObjectDictionary(deviceMenu);
            var variableName = pdoViewerObjects.FirstOrDefault().Key.Variable;
            var variable = GetConditionVariable(variableName);

            if (_processDataOutTabItem is not null)
            {
                _processDataOutTabItem.ConditionChanged -= ConditionChanged;
                _processDataOutTabItem.PropertyChanged -= ProcessDataTabItem_PropertyChanged;
            }

            _processDataOutTabItem = new ProcessDataViewerTabItemViewModel(
                "PDOs",
                _iodd.ProcessDataOut.Enumerate(),
                pdoViewerObjects,
                vars,
                variable,
                _changeTrackerManager,
                _sensor is not null,
                _contextItemProviders);

            _processDataOutTabItem.ConditionChanged += ConditionChanged;
            _processDataOutTabItem.PropertyChanged += ProcessDataTabItem_PropertyChanged;

            Menus.Add(_processDataOutTabItem);
        }
    }

    private ISensorVariable GetConditionVariable(string conditionVariableName)
    {
        // A null or empty name gives no condition. Without a sensor the result is also null,
        // because variables are looked up on the sensor's IoddExt.
        if (conditionVariableName.IsNullOrEmpty())
        {
            return null;
        }

        return _sensor?.IoddExt.Variables.GetVariable<ISensorVariable>(conditionVariableName);
    }

    private void ProcessDataTabItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Viewer property changes are raised again on this view model under the same property
        // names.
        NotifyOfPropertyChange(e.PropertyName);
    }

    private void PinningContext_ItemsChanged(object sender, EventArgs e)
    {
        // Pins are stored for the whole IODD, and only when the event comes from a PinningContext.
        if (sender is not PinningContext)
        {
            return;
        }

        _pinningService.Store(_iodd);
    }

    private void ConditionChanged(object sender, ConditionChangedEventArgs e)
    {
        // Keeps the PDI and PDO viewers on the same condition. The reference check skips any
        // viewer already on the new condition, so a change from one viewer is assigned only to the
        // other.
        if (_processDataInTabItem is not null && !ReferenceEquals(_processDataInTabItem.SelectedCondition, e.NewCondition))
        {
            _processDataInTabItem.SelectedCondition = e.NewCondition;
        }

        if (_processDataOutTabItem is not null && !ReferenceEquals(_processDataOutTabItem.SelectedCondition, e.NewCondition))
        {
            _processDataOutTabItem.SelectedCondition = e.NewCondition;
        }
    }
}
