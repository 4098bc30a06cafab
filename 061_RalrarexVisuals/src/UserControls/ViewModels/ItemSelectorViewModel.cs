/*
 * Holds a forest of root items and a set of root filters, and shows the roots through a grouped,
 * filtered collection view with one root filter active at a time. Filter-box text is pushed to
 * each root that passes the active root filter. The view then accepts roots that pass that filter
 * and still report a visible child or self. Selecting an item, from code or from the tree control,
 * switches the root filter if needed, expands the item's ancestors, stores the item and publishes
 * a SelectItemMessage. Adding roots or switching filters re-checks that the selection is still in
 * view and otherwise falls back to the first root in view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorViewModel : PropertyChangedBase, IItemSelector
    {
        public const string DefaultSearchWatermarkText = "Search...";

        private static readonly ILogger Logger = Logger<ItemSelectorViewModel>.Create();

        private readonly IEventAggregator _eventAggregator;
        private readonly CollectionViewSource _itemsViewSource;
        private IItemFilter<IItemSelectorItemViewModel> _selectedRootFilter;
        private string _filterText = string.Empty;

        private bool _showFilterBox;

        /// <summary>
        /// The event aggregator may be null; selections are then stored and notified but no message
        /// is published.
        /// </summary>
        public ItemSelectorViewModel(IEventAggregator eventAggregator, string searchWatermarkText = null)
        {
            _eventAggregator = eventAggregator;
            SearchWatermarkText = searchWatermarkText ?? DefaultSearchWatermarkText;

            _itemsViewSource = new CollectionViewSource();
            // The view source wraps Items itself, so additions and removals reach the view. The
            // filter handler sees only the root items.
            _itemsViewSource.Source = Items;
            _itemsViewSource.Filter += ItemsViewSourceOnFilter;

            // Grouping looks up each item's Category property by name at runtime, so renaming that
            // property silently removes the grouping.
            _itemsViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
        }

        public BindableCollection<IItemSelectorItemViewModel> Items { get; } = new BindableCollection<IItemSelectorItemViewModel>();

        public BindableCollection<IItemFilter<IItemSelectorItemViewModel>> RootFilters { get; } = new BindableCollection<IItemFilter<IItemSelectorItemViewModel>>();

        public string SearchWatermarkText { get; }

        /// <summary>
        /// For a list source such as Items WPF builds a ListCollectionView, so this cast succeeds;
        /// the refreshes and SetCustomSorting depend on it.
        /// </summary>
        public ListCollectionView ItemsView => _itemsViewSource.View as ListCollectionView;

        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                NotifyOfPropertyChange(() => FilterText);
                // Items update their visibility from the stored text before the refresh is queued,
                // so ItemsViewSourceOnFilter reads the new VisibleChildOrSelf. Roots outside the
                // active root filter keep their old text state until the root filter changes,
                // because the SelectedRootFilter setter reapplies the text.
                ApplyFilterToCurrentItems();
                OnUIThread(() => ItemsView.Refresh());
            }
        }

        /// <summary>
        /// This is changed only through ChangeSelectedItem.
        /// </summary>
        public IItemSelectorItemViewModel SelectedItem { get; private set; }

        public IItemFilter<IItemSelectorItemViewModel> SelectedRootFilter
        {
            get => _selectedRootFilter;
            set
            {
                // Set returns false for an equal value, so assigning the current filter again
                // skips the refilter and the selection check.
                if (Set(ref _selectedRootFilter, value, nameof(SelectedRootFilter)))
                {
                    // Here the items are refiltered for the new root set before the refresh is
                    // queued.
                    ApplyFilterToCurrentItems();
                    OnUIThread(() => ItemsView.Refresh());
                    NotifyOfPropertyChange(() => ShowGroupings);
                    // This must run after the refilter, because the check reads the roots accepted
                    // by the new filter.
                    AdjustSelectedItemIfNecessary();
                }
            }
        }

        public bool ShowFilterBox
        {
            get => _showFilterBox;
            set
            {
                _showFilterBox = value;
                NotifyOfPropertyChange(() => ShowFilterBox);
            }
        }

        public bool ShowGroupings => SelectedRootFilter?.ShowGroupings ?? false;

        public event Action<IItemSelectorItemViewModel> ItemSelected;

        public void AddRootItem(IItemSelectorItemViewModel item)
        {
            Items.Add(item);
            // Each new root is expanded. The selection check means the first root added while
            // nothing is selected becomes the selected item.
            item.IsExpanded = true;
            AdjustSelectedItemIfNecessary();
        }

        public void AddRootFilter(IItemFilter<IItemSelectorItemViewModel> filter)
        {
            RootFilters.Add(filter);
            // The first filter added becomes active at once, which triggers a refilter and a
            // selection check; later filters become active only when assigned or chosen by
            // ChangeSelectedRootFilter.
            if (SelectedRootFilter == null)
                SelectedRootFilter = filter;
        }

        public void ClearItems()
        {
            Items.OfType<IDisposable>().ForEach(i => i.Dispose());
            Items.Clear();
        }

        public void ClearItemsByFilter(IItemFilter<IItemSelectorItemViewModel> filter)
        {
            // ToArray snapshots the matches so Items is not modified while it is still being
            // enumerated.
            var list = Items.Where(filter.Filter).ToArray();
            list.OfType<IDisposable>()
                .ForEach(x => x.Dispose());
            Items.RemoveRange(list);
        }

        /// <summary>
        /// Lists the nodes in pre-order, ignoring both filters: roots A (children A1, A2) and B
        /// give A, A1, A2, B.
        /// </summary>
        public IEnumerable<IItemSelectorItemViewModel> EnumSelectableItems()
        {
            var list = new List<IItemSelectorItemViewModel>();
            foreach (var item in Items)
            {
                var result = EnumSelectableItems(item);
                if (result != null)
                    list.AddRange(result);
            }
            return list;
        }

        public async Task SelectItem(IItemSelectorItemViewModel item)
        {
            if (item != null)
            {
                // The filter switch runs first. A fallback selection made by the filter setter is
                // therefore overwritten by this item.
                ChangeSelectedRootFilter(item);
                ExpandParents(item);
                item.IsSelected = true;
                await ChangeSelectedItem(item);
            }
        }

        public void SetCustomSorting(IComparer comparer)
        {
            ItemsView.CustomSort = comparer;
        }

        /// <summary>
        /// Non-item values such as null are ignored, so clearing the tree's selection keeps the
        /// last SelectedItem.
        /// </summary>
        public async void SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> args)
        {
            if (args.NewValue is IItemSelectorItemViewModel newVal)
                await ChangeSelectedItem(newVal);
        }

        private void ChangeSelectedRootFilter(IItemSelectorItemViewModel item)
        {
            var rootNode = GetCorrespondingRootNode(item);
            if (rootNode == null)
                return;

            // The filter is switched only when the active one rejects the item's root; if several
            // filters accept the root, the last one added wins.
            if (SelectedRootFilter != null && SelectedRootFilter.Filter(rootNode))
                return;

            var f = RootFilters.LastOrDefault(x => x.Filter(rootNode));
            if (f != null)
                SelectedRootFilter = f;
        }


        private IItemSelectorItemViewModel GetCorrespondingRootNode(IItemSelectorItemViewModel item)
        {
            // Maps each root to its whole subtree and returns the root whose subtree holds the
            // item, or null when none does. The same root instance added twice makes ToDictionary
            // throw.
            return
                Items.ToDictionary(rootNode => rootNode, rootNode => rootNode.GetSelfAndDescendants(x => x.Children).ToArray())
                    .FirstOrDefault(kvp => kvp.Value.Contains(item)).Key;
        }

        private void AdjustSelectedItemIfNecessary()
        {
            // items of new root filter might not familiarise
            if (SelectedItem == null || NotContainedInCurrentItemsView(SelectedItem))
            {
                SelectedItem?.Do(x => x.IsSelected = false);
                // With no roots in view, SelectItem receives null and does nothing, so
                // SelectedItem still refers to the item just deselected.
                SelectItem(GetAllItemsInCurrentView().FirstOrDefault());
            }
        }

        private bool NotContainedInCurrentItemsView(IItemSelectorItemViewModel item)
        {
            // Membership covers every node under the roots accepted by the root filter and ignores
            // the text filter.
            return !GetAllItemsInCurrentView().SelectMany(x => x.GetSelfAndDescendants(p => p.Children)).Contains(item);
        }

        private IEnumerable<IItemSelectorItemViewModel> GetAllItemsInCurrentView()
        {
            return SelectedRootFilter == null ? Items : Items.Where(SelectedRootFilter.Filter);
        }

        private void ApplyFilterToCurrentItems()
        {
            foreach (var x in GetAllItemsInCurrentView())
            {
                x.Filter(_filterText);
            }
        }

        private void ItemsViewSourceOnFilter(object sender, System.Windows.Data.FilterEventArgs e)
        {
            if (!(e.Item is IItemSelectorItemViewModel model))
                return;

            // A root is accepted when it passes the active root filter (every root passes when no
            // filter is set) and still reports a visible child or self.
            e.Accepted = (SelectedRootFilter?.Filter(model) ?? true) && model.VisibleChildOrSelf;
        }

        private async Task ChangeSelectedItem(IItemSelectorItemViewModel item)
        {
            Logger.Debug($"Selected Item: {item.Text}");
            // The handler is removed from the old item before it is added to the new one.
            // Selecting the same item again therefore still leaves exactly one subscription.
            if (SelectedItem is INotifyPropertyChanged notifyPropertyChanged)
                notifyPropertyChanged.PropertyChanged -= PropertyChanged_PropertyChanged;

            SelectedItem = item;
            NotifyOfPropertyChange(() => SelectedItem);
            if (_eventAggregator != null)
                await _eventAggregator.PublishOnCurrentThreadAsync(new SelectItemMessage(SelectedItem));

            if (SelectedItem is INotifyPropertyChanged newNotify)
                newNotify.PropertyChanged += PropertyChanged_PropertyChanged;
        }

        private void ExpandParents(IItemSelectorItemViewModel selectedItem)
        {
            foreach (var parent in Items)
            {
                ExpandIfIsParent(parent, selectedItem);
            }
        }

        /// <summary>
        /// Returns true when selectedItem lies anywhere below parent, and expands each ancestor on
        /// the way back. For C under B under A, B is expanded first and then A. Any stops at the
        /// first sibling branch that holds the item.
        /// </summary>
        private bool ExpandIfIsParent(IItemSelectorItemViewModel parent, IItemSelectorItemViewModel selectedItem)
        {
            if (parent.Children.Contains(selectedItem))
            {
                parent.IsExpanded = true;
                return true;
            }

            if (parent.Children.Select(p => ExpandIfIsParent(p, selectedItem)).Any(b => b))
            {
                parent.IsExpanded = true;
                return true;
            }

            return false;
        }

        private void PropertyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IItemSelectorItemWithModelViewModel<object>.ItemModel))
            {
                // Republishes the same selection so listeners pick up the new model; the call is
                // not awaited.
                ChangeSelectedItem(SelectedItem);
            }
        }

        private IEnumerable<IItemSelectorItemViewModel> EnumSelectableItems(IItemSelectorItemViewModel rootItem)
        {
            if (rootItem == null) return null;

            var list = new List<IItemSelectorItemViewModel> { rootItem };
            foreach (var item in rootItem.Children.SaveIterate())
            {
                var result = EnumSelectableItems(item);
                if (result != null)
                    list.AddRange(result);
            }
            return list;
        }
    }

    public static class ListCollectionViewExtensions
    {
        public static IEnumerable<IItemSelectorItemViewModel> GetAllItemsInTree(this ListCollectionView source)
        {
            // Enumerating the view yields only the roots its filter accepts, but their descendants
            // are added without any filtering.
            return source.OfType<IItemSelectorItemViewModel>().SelectMany(x => x.GetSelfAndDescendants(p => p.Children));
        }
    }
}
