/*
 * Keeps a bar of tabs, tracks which one is selected and rebuilds the toolbar for it. Each
 * selection change reconnects the shared zoom and lock view models to the new tab item, swaps in
 * that item's buttons, sets IsChecked on every tab and raises SelectedTabChanged. AddTab and
 * AddTabRange hook each item's visibility and selection-request events, while
 * Tabs_CollectionChanged hooks each TabViewModel's own property changes. Selection changes from
 * outside, from a checked tab, from an item requesting selection or from the selected tab turning
 * hidden, and each of these routes goes through the SelectedTab setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class TabBarViewModel : PropertyChangedBase, IDisposable
    {
        public TabBarViewModel()
        {
            // Subscribed before any tab exists, so tabs put into Tabs by any route, including a
            // direct Tabs.Add from outside, get their PropertyChanged hooked in
            // Tabs_CollectionChanged.
            Tabs.CollectionChanged += Tabs_CollectionChanged;
            ZoomVm = new ZoomViewModel();
            LockViewModel = new LockViewModel();
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        public BindableCollection<TabViewModel> Tabs { get; } = new BindableCollection<TabViewModel>();
        public BindableCollection<TabBarButtonViewModel> Buttons { get; protected set; } = new BindableCollection<TabBarButtonViewModel>();

        /// <summary>
        /// Counts hidden tabs too: one tab, visible or not, gives true.
        /// </summary>
        public bool IsDisplayedAsHeadline => Tabs.Count < 2;
        public ZoomViewModel ZoomVm { get; }
        public LockViewModel LockViewModel { get; }

        private TabViewModel _selectedTab;

        public TabViewModel SelectedTab
        {
            get => _selectedTab;

            set
            {
                // Besides skipping redundant events, this check ends the loop below: setting
                // IsChecked on the new tab raises TabVm_OnPropertyChanged, which sets SelectedTab
                // to that same tab and returns here because _selectedTab is already assigned.
                if (_selectedTab == value)
                {
                    return;
                }

                var oldSelectedTab = _selectedTab;
                _selectedTab = value;
                // Zoom, lock and buttons are switched before any notification, so handlers of
                // SelectedTab or SelectedTabChanged already see the new tab's toolbar;
                // ZoomVm.Connect with null clears its zoomable.
                ZoomVm.Connect(_selectedTab?.TabItem);
                LockViewModel.Connect(_selectedTab?.TabItem);
                UpdateButtons();

                foreach (var tabVm in Tabs)
                {
                    tabVm.IsChecked = _selectedTab == tabVm;
                }

                NotifyOfPropertyChange(nameof(SelectedTab));

                // The innermost selection comes first: a parent P showing sub tab S gives (S, P,
                // previous item), a plain item T gives (T, null, previous item), and no selection
                // gives both null.
                ITabItem selectedSubtabItem = null;
                ITabItem selectedTabItem = null;
                if (SelectedTab != null)
                {
                    if (SelectedTab.TabItem is IHaveSubTabItems)
                    {
                        selectedSubtabItem = SelectedTab.SelectedSubTabItem;
                        selectedTabItem = SelectedTab.TabItem;
                    }
                    else
                    {
                        selectedSubtabItem = SelectedTab.TabItem;
                    }
                }

                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(selectedSubtabItem, selectedTabItem, oldSelectedTab?.TabItem));
            }
        }

        /// <summary>
        /// Separators go only between groups that are present, in the order buttons, lock, zoom;
        /// e.g. no buttons with lock and zoom visible gives none before lock and one before zoom.
        /// </summary>
        public bool ShowSeparatorBeforeLockVm => Buttons.Any() && LockViewModel.IsVisible;

        public bool ShowSeparatorBeforeZoomVm => (Buttons.Any() || LockViewModel.IsVisible) && ZoomVm.IsVisible;

        public bool AnyToolbarItems => Buttons.Any() || LockViewModel.IsVisible || ZoomVm.IsVisible;

        /// <summary>
        /// Undoes the subscriptions made in AddTab, AddTabRange and Tabs_CollectionChanged, then
        /// disposes the zoom and lock view models.
        /// </summary>
        public void Dispose()
        {
            foreach (var tabVm in Tabs)
            {
                tabVm.PropertyChanged -= TabVm_OnPropertyChanged;
                tabVm.TabItem.PropertyChanged -= TabVm_VisibilityChanged;

                if (tabVm.TabItem is IHaveSubTabItems)
                {
                    tabVm.SelectedSubTabChanged -= TabVmSelectedSubTabChanged;
                }

                if (tabVm.TabItem is ICanRequestSelection canRequestSelectionTabItem)
                {
                    canRequestSelectionTabItem.SelectionRequested -= SelectionRequested;
                }
            }

            ZoomVm.Dispose();
            LockViewModel.Dispose();
        }

        public void AddTab(TabViewModel tabVm)
        {
            // Adding first raises CollectionChanged, which hooks TabVm_OnPropertyChanged;
            // SelectedSubTabChanged is hooked only for items with sub tabs, since only those raise
            // it through the SelectedSubTabItem setter.
            Tabs.Add(tabVm);
            tabVm.TabItem.PropertyChanged += TabVm_VisibilityChanged;

            if (tabVm.TabItem is ICanRequestSelection canChangeTab)
            {
                canChangeTab.SelectionRequested += SelectionRequested;
            }

            if (tabVm.TabItem is IHaveSubTabItems)
            {
                tabVm.SelectedSubTabChanged += TabVmSelectedSubTabChanged;
            }
        }

        public void AddTabRange(List<TabViewModel> tabVms)
        {
            // Same hooks as AddTab; TabVm_OnPropertyChanged comes from Tabs_CollectionChanged,
            // whose Reset branch covers a bulk add that reports no item list.
            Tabs.AddRange(tabVms);
            foreach (var tabVm in tabVms)
            {
                tabVm.TabItem.PropertyChanged += TabVm_VisibilityChanged;

                if (tabVm.TabItem is ICanRequestSelection canChangeTab)
                {
                    canChangeTab.SelectionRequested += SelectionRequested;
                }
            }
            
            foreach (var tabVm in tabVms.Where(tabVm => tabVm.TabItem is IHaveSubTabItems))
            {
                tabVm.SelectedSubTabChanged += TabVmSelectedSubTabChanged;
            }
        }

        /// <summary>
        /// Matches the tag by reference and selects the first visible match; with no match the
        /// selection stays. The fallback applies only if nothing is selected afterwards and takes
        /// the first tab even if hidden, or null when Tabs is empty.
        /// </summary>
        public void SelectTabFromTag(object tag, bool fallbackToDefault)
        {
            foreach (var tab in Tabs)
            {
                if (tab.TabItem == tag && tab.IsVisible)
                {
                    SelectedTab = tab;

                    break;
                }
            }

            if (fallbackToDefault && SelectedTab == null)
            {
                SelectedTab = Tabs.FirstOrDefault();
            }
        }

        /// <summary>
        /// Detaches the visibility and selection-request handlers before emptying Tabs; SelectedTab
        /// is left as it was.
        /// </summary>
        public void Clear()
        {
            foreach (var tabVm in Tabs)
            {
                tabVm.TabItem.PropertyChanged -= TabVm_VisibilityChanged;

                if (tabVm.TabItem is ICanRequestSelection canRequestSelectionTabItem)
                {
                    canRequestSelectionTabItem.SelectionRequested -= SelectionRequested;
                }
            }

            Tabs.Clear();
        }

        private void UpdateButtons()
        {
            // The clear is done silently; only the AddRange below, or a refresh when nothing is
            // added, notifies, which limits how many change notifications the view gets.
            Buttons.IsNotifying = false;
            Buttons.Clear();
            Buttons.IsNotifying = true;
            // Only items implementing IProvideTabBarButtons contribute buttons; any other item, or
            // no selection, leaves the list empty.
            if (_selectedTab?.TabItem is IProvideTabBarButtons toolbarButtons)
            {
                Buttons.AddRange(toolbarButtons.TabBarButtons);
            }
            else
            {
                Buttons.Refresh();
            }
        }

        /// <summary>
        /// A sender that is not one of the tab items sets SelectedTab to null; the visibility of a
        /// matched tab is not checked.
        /// </summary>
        private void SelectionRequested(object sender, EventArgs e)
        {
            if (!(sender is ITabItem tab))
            {
                return;
            }

            SelectedTab = Tabs.FirstOrDefault(x => x.TabItem == tab);
        }

        /// <summary>
        /// Reacts only to IsVisible changes of a known tab item. A tab that becomes visible is
        /// selected only when nothing is selected; the selected tab becoming hidden moves the
        /// selection to the first visible tab, or to null if there is none.
        /// </summary>
        private void TabVm_VisibilityChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!(sender is IHaveVisibility haveVisibility))
            {
                return;
            }

            if (e.PropertyName != nameof(IHaveVisibility.IsVisible))
            {
                return;
            }

            var tab = Tabs.FirstOrDefault(x => x.TabItem == haveVisibility);
            if (tab == null)
            {
                return;
            }

            var hasBecomeVisible = haveVisibility.IsVisible;
            var hasBecomeInvisible = !hasBecomeVisible;

            if (hasBecomeVisible && SelectedTab == null)
            {
                SelectedTab = tab;

                return;
            }

            if (hasBecomeInvisible && SelectedTab == tab)
            {
                SelectedTab = Tabs.FirstOrDefault(t => t.IsVisible);
            }
        }

        /// <summary>
        /// Lets a view that toggles IsChecked select a tab; unchecking is ignored here.
        /// </summary>
        private void TabVm_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TabViewModel.IsChecked))
            {
                if (sender is TabViewModel tab && tab.IsChecked)
                {
                    SelectedTab = tab;
                }
            }
        }

        /// <summary>
        /// Re-raises a sub tab change as this bar's own event, with the changing tab's item as
        /// parent and no previous item.
        /// </summary>
        private void TabVmSelectedSubTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            var selectedSubtabItem = e.SelectedTabItem;
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(selectedSubtabItem, (sender as TabViewModel)?.TabItem, null));
        }

        /// <summary>
        /// A Reset carries no item lists, so every remaining tab is unsubscribed and then
        /// subscribed again; removing a handler that is not attached does nothing, so no remaining
        /// tab ends up with two.
        /// </summary>
        private void Tabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (var obj in e.OldItems)
                {
                    if (obj is TabViewModel tabViewModel)
                    {
                        tabViewModel.PropertyChanged -= TabVm_OnPropertyChanged;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (var obj in e.NewItems)
                {
                    if (obj is TabViewModel tabViewModel)
                    {
                        tabViewModel.PropertyChanged += TabVm_OnPropertyChanged;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var tabViewModel in Tabs)
                {
                    tabViewModel.PropertyChanged -= TabVm_OnPropertyChanged;
                    tabViewModel.PropertyChanged += TabVm_OnPropertyChanged;
                }
            }
        }
    }

    public class TabViewModel : PropertyChangedBase
    {
        public event EventHandler<SelectedTabChangedEventArgs> SelectedSubTabChanged;

        public TabViewModel(ITabItem tabItem)
        {
            TabItem = tabItem;
        }

        /// <summary>
        /// A null SubTabItems makes the lifted comparison false, so items without sub tabs give
        /// false, as does a single sub tab.
        /// </summary>
        public bool MoreThanOneSubTabItem => SubTabItems?.Count() > 1;

        public IEnumerable<ITabItem> SubTabItems =>
            (TabItem as IHaveSubTabItems)?.SubTabItems;

        public ITabItem TabItem { get; set; }

        public bool IsVisible => !(TabItem is IHaveDynamicVisibility haveVisibility) || haveVisibility.IsVisible;

        private bool _isChecked;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    NotifyOfPropertyChange(nameof(IsChecked));
                }
            }
        }

        /// <summary>
        /// Reads and writes through to the item; the setter ignores null and items without sub
        /// tabs, and raises its events only on an actual change, passing the value read back from
        /// the item.
        /// </summary>
        public ITabItem SelectedSubTabItem
        {
            get => (TabItem as IHaveSubTabItems)?.SelectedSubTabItem;
            set
            {
                if (!(TabItem is IHaveSubTabItems haveSubTabItems))
                {
                    return;
                }

                if (value == null)
                {
                    return;
                }

                if (haveSubTabItems.SelectedSubTabItem != value)
                {
                    haveSubTabItems.SelectedSubTabItem = value;
                    NotifyOfPropertyChange(nameof(SelectedSubTabItem));
                    SelectedSubTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(haveSubTabItems.SelectedSubTabItem, TabItem, null));
                }
            }
        }
    }
}
