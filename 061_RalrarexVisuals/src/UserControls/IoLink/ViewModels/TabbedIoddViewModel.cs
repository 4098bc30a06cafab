/*
 * Builds and manages the tab set for one IODD. Setting MenuSet regenerates the menus from the
 * device menu factory. The first tab is always process data, then the chosen parameter set's
 * items, then an optional events tab and a favorites tab. Menus and TabBarViewModel are filled
 * side by side. Selecting a tab sets SelectedMenu, which forwards the selected node's SelectedItem
 * changes. Pinning, tree expansion and change tracking are applied after each rebuild and torn
 * down in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.MetaData;
using Caliburn.Micro;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class TabbedIoddViewModel : Screen, IDisposable
    {
        private readonly IChangeTrackerManager _changeTrackerManager;
        private readonly IDeviceMenuFromDescriptionFactory<Iodd> _deviceMenuFactory;
        private readonly EventsViewModel _eventsViewModel;
        private readonly ITreeViewExpansionReminder _expansionReminder;
        /// <summary>
        /// Set from whether a sensor was passed in; the events view model exists only in that case.
        /// </summary>
        private readonly bool _hasDevice;
        private readonly Iodd _iodd;
        private readonly IIoddItemFactory _itemFactory;
        private readonly PinnedItemsMenuViewModel _pinnedItemsViewModel;
        private readonly IPinningContext _pinningContext;
        private readonly PinningService _pinningService;
        private MenuSet _menuSet;
        private string _previousSelectedMenuName;
        private int _selectedIndex;
        private IIoddItem _selectedMenu;

        public TabbedIoddViewModel(Iodd iodd,
            IDeviceMenuFromDescriptionFactory<Iodd> deviceMenuFactory,
            IIoddItemFactory itemFactory,
            PinningService pinningService,
            IIoddStandardValues standardValues,
            IIoLinkSensor sensor,
            ITreeViewExpansionReminder expansionReminder,
            IChangeTrackerManager changeTrackerManager)
        {
            _iodd = iodd ?? throw new ArgumentNullException(nameof(iodd));
            _deviceMenuFactory = deviceMenuFactory;
            _itemFactory = itemFactory ?? throw new ArgumentNullException(nameof(itemFactory));
            _pinningService = pinningService ?? throw new ArgumentNullException(nameof(pinningService));
            _expansionReminder = expansionReminder ?? throw new ArgumentNullException(nameof(expansionReminder));
            _changeTrackerManager = changeTrackerManager;
            // A null sensor is allowed; it only means no events tab will be added.
            _hasDevice = sensor != null;
            _pinningContext = _pinningService.GetContext(iodd);
            // The favorites view model is created once and reused across every menu rebuild. Clear
            // skips it, and only Dispose disposes it.
            _pinnedItemsViewModel = new PinnedItemsMenuViewModel("Favorites", _pinningContext);
            if (sensor != null)
            {
                _eventsViewModel = new EventsViewModel(sensor, standardValues);
            }

            _pinningContext.ItemsChanged += PinningContext_ItemsChanged;
            TabBarViewModel.PropertyChanged += TabBarViewModel_PropertyChanged;
        }

        public RangeObservableCollection<IIoddItem> Menus { get; } = new RangeObservableCollection<IIoddItem>();

        public TabBarViewModel TabBarViewModel { get; set; } = new TabBarViewModel();

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value == _selectedIndex)
                {
                    return;
                }

                _selectedIndex = value;
                NotifyOfPropertyChange(nameof(SelectedIndex));
            }
        }

        public MenuSet MenuSet
        {
            get => _menuSet;
            // Order matters here. The current tab's name is captured before GenerateMenus clears
            // Menus, and it is looked up again by name afterwards. If no menu with that name
            // exists, the index stays at 0 from GenerateMenus.
            set
            {
                _menuSet = value;
                StorePreviousSelectedMenu();
                GenerateMenus(value);
                RestorePreviousSelectedMenu();
            }
        }

        public IIoddItem SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                // The PropertyChanged subscription moves from the old node to the new one. Only
                // the selected node's SelectedItem changes are relayed, and a replaced node is not
                // kept alive by the handler.
                if (_selectedMenu != null)
                {
                    if (_selectedMenu is IoddNodeItemViewModel previouslySelected)
                    {
                        previouslySelected.PropertyChanged -= Vm_PropertyChanged;
                    }
                }

                _selectedMenu = value;
                if (_selectedMenu != null)
                {
                    if (_selectedMenu is IoddNodeItemViewModel currentlySelected)
                    {
                        currentlySelected.PropertyChanged += Vm_PropertyChanged;
                    }
                }

                NotifyOfPropertyChange(nameof(SelectedMenu));
                // SelectedItem is derived from the selected menu, so it must be re-announced
                // whenever the menu changes.
                NotifyOfPropertyChange(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Null unless the selected menu is an IoddNodeItemViewModel whose SelectedItem implements
        /// IHaveDataItem.
        /// </summary>
        public IHaveDataItem SelectedItem => (_selectedMenu as IoddNodeItemViewModel)?.SelectedItem as IHaveDataItem;

        public void Dispose()
        {
            // Expansion state is stored before Clear empties Menus; in the other order nothing
            // would be saved.
            _expansionReminder?.Store(_iodd.PhysicalFileName, Menus);
            Clear();
            if (_selectedMenu != null)
            {
                if (_selectedMenu is IoddMenuViewModel previouslySelected)
                {
                    previouslySelected.PropertyChanged -= Vm_PropertyChanged;
                }
            }

            _pinnedItemsViewModel?.Dispose();
            _pinningContext.ItemsChanged -= PinningContext_ItemsChanged;
            TabBarViewModel.PropertyChanged -= TabBarViewModel_PropertyChanged;
            _changeTrackerManager?.Dispose();
        }

        private void TabBarViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TabBarViewModel.SelectedTab))
            {
                // A tab whose item is not an IIoddItem sets SelectedMenu to null.
                SelectedMenu = TabBarViewModel.SelectedTab.TabItem as IIoddItem;
            }
        }

        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the node's change only when its property has the same name as this class's
            // SelectedItem.
            if (e.PropertyName == nameof(SelectedItem))
            {
                NotifyOfPropertyChange(nameof(SelectedItem));
            }
        }

        private void StorePreviousSelectedMenu()
        {
            // Reads Menus at SelectedIndex, so it relies on the index still being inside the old
            // list. A menu that is not a node leaves the earlier remembered name in place.
            if (Menus.Count == 0)
            {
                return;
            }

            if (Menus[SelectedIndex] is IoddNodeItemViewModel toStore)
            {
                _previousSelectedMenuName = toStore.Name;
            }
        }

        private void RestorePreviousSelectedMenu()
        {
            var toRestore = Menus.FirstOrDefault(i => i.Name == _previousSelectedMenuName);
            if (toRestore != null)
            {
                SelectedIndex = Menus.IndexOf(toRestore);
            }
        }

        private void Clear()
        {
            // Every disposable menu except the shared favorites view model is disposed, because
            // that one is added back on the next rebuild.
            foreach (var itemToDispose in Menus.OfType<IDisposable>().Where(d => !ReferenceEquals(d, _pinnedItemsViewModel)))
            {
                itemToDispose.Dispose();
            }

            Menus.Clear();
            TabBarViewModel.Clear();
        }

        private void GenerateMenus(MenuSet menuSet)
        {
            Clear();
            _changeTrackerManager.Reset();
            var deviceUserMenu = _deviceMenuFactory.CreateMenu(_iodd);
            // The menu set is looked up by its ToString text in upper case. If there is no such
            // parameter set, the method returns after clearing, leaving no menus or tabs.
            if (!deviceUserMenu.ParameterMenuSets.TryGetValue(menuSet.ToString().ToUpperInvariant(), out var parameterSet))
            {
                return;
            }

            var items = new List<IIoddItem>
            {
                new IoddProcessDataViewModel(deviceUserMenu, _itemFactory) // Add Process Data input/output
            };

            items.AddRange(parameterSet.Parameters
                                       .SelectMany(x => _itemFactory.Create(x, null)));
            Menus.AddRange(items);
            foreach (IIoddItem item in Menus)
            {
                TabBarViewModel.AddTab(new TabViewModel(item));
            }

            // Pinning and remembered expansion apply only to the process data and parameter items,
            // not to the events or favorites tabs added below.
            _pinningService.ApplyPinning(_iodd, items);
            _expansionReminder.Apply(_iodd.PhysicalFileName, items);
            SelectedIndex = 0;
            // Selects the first tab only when the tab bar has no selection yet.
            TabBarViewModel.SelectTabFromTag(Menus.FirstOrDefault(), onlySelectedIfNoTabIsSelected: true);

            if (_eventsViewModel != null)
            {
                // The events tab goes only into the tab bar, not into Menus, so tab positions and
                // Menus indices differ from here on.
                TabBarViewModel.AddTab(new TabViewModel(_eventsViewModel));
            }

            Menus.Add(_pinnedItemsViewModel);
            TabBarViewModel.AddTab(new TabViewModel(_pinnedItemsViewModel));
            // Tracking starts once Menus is complete, favorites included.
            _changeTrackerManager.InitTracking(Menus);
        }

        private void PinningContext_ItemsChanged(object sender, EventArgs e)
        {
            // Only changes raised by a PinningContext are saved.
            if (!(sender is PinningContext))
            {
                return;
            }

            _pinningService.Store(_iodd);
        }
    }
}
