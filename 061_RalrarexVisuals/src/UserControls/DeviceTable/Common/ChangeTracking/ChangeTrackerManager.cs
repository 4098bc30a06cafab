/*
 * Keeps an external change tracker in step with which items of a menu tree are actually visible.
 * Callers register each item with its context and value editor first. InitTracking then flattens
 * the menus, tracks the visible registered items, and listens for IsVisible changes on conditional
 * composites. When a composite becomes visible inside a visible path, its visible leaves are
 * tracked. When it is hidden, all its leaves are untracked and pending edits are undone. Reset,
 * which Dispose also calls, detaches the handlers, untracks everything and clears the state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public class ChangeTrackerManager : IChangeTrackerManager
    {
        private readonly IChangeTracker _changeTracker;
        private readonly ICollection<IItemViewModel> _menus = new List<IItemViewModel>();

        /// <summary>
        /// Only items registered here are ever passed to the change tracker; any other item is
        /// skipped by both TrackItem and UntrackItem.
        /// </summary>
        private readonly Dictionary<IItemViewModel, TrackableItem> _trackableItems =
            new Dictionary<IItemViewModel, TrackableItem>();

        /// <summary>
        /// A snapshot of every item, hidden ones included, taken at InitTracking. It stays null
        /// until then, which is why Reset checks it.
        /// </summary>
        private IItemViewModel[] _allItems;

        public ChangeTrackerManager(IChangeTracker changeTracker)
        {
            _changeTracker = changeTracker;
        }

        public void AddTrackableItem(IItemViewModel ioddItem, ItemContext itemContext, ValueViewModel valueEditor)
        {
            // Dictionary.Add throws if the same item is registered twice before a Reset.
            _trackableItems.Add(ioddItem,
                new TrackableItem
                {
                    ItemContext = itemContext,
                    ValueEditor = valueEditor
                });
        }

        public void InitTracking(IEnumerable<IItemViewModel> menus)
        {
            _menus.AddValidRange(menus);

            _allItems = _menus.SelectMany(x => x.GetSelfAndDescendants(GetChildren)).ToArray();

            // Only items reachable through visible children are tracked at first; hidden ones wait
            // for a visibility change.
            GetVisibleItems().Apply(TrackItem);

            _allItems.OfType<ConditionalCompositeItemViewModel>().Apply(x => x.PropertyChanged += ItemOnPropertyChanged);
        }

        public void Reset()
        {
            if (_allItems != null)
            {
                _allItems.OfType<ConditionalCompositeItemViewModel>()
                    .Apply(x => x.PropertyChanged -= ItemOnPropertyChanged);
                // Untracking every item also undoes any that are locally changed or in error, so a
                // Reset discards unsaved edits.
                _allItems.Apply(UntrackItem);
            }

            _menus.Clear();
            _trackableItems.Clear();
        }

        public void Dispose()
        {
            Reset();
        }

        private IItemViewModel[] GetVisibleItems()
        {
            return _menus.SelectMany(x => x.GetSelfAndDescendants(GetVisibleChildren)).ToArray();
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is ConditionalCompositeItemViewModel item) || !e.PropertyName.Equals(nameof(item.IsVisible)))
            {
                return;
            }

            // Becoming visible tracks only the visible leaves, and only when the item's whole path
            // is visible, as described below.
            if (item.IsVisible && IsPartOfVisibleTree(item))
            {
                item.GetLeaves(GetVisibleChildren).Apply(TrackItem);
            }

            if (!item.IsVisible)
            {
                // Hiding an item walks all children rather than only visible ones, so leaves that
                // were already hidden are untracked too.
                item.GetLeaves(GetChildren).Apply(UntrackItem);
            }
        }

        // E.g. path Menu A -> Item B -> Item C is no longer visible if Menu A isn't visible. Item B and C have IsVisible = true, but aren't visible.
        // When Item B changes IsVisible to true we can not blindly say that Item C has become visible if Item B is not in the visible tree.
        // Thus check if our item is still visible as part of a visible composition.
        private bool IsPartOfVisibleTree(IItemViewModel ioddItem)
        {
            return GetVisibleItems().Contains(ioddItem);
        }

        private void TrackItem(IItemViewModel ioddItem)
        {
            if (_trackableItems.ContainsKey(ioddItem))
            {
                _changeTracker.Add(_trackableItems[ioddItem].ItemContext, _trackableItems[ioddItem].ValueEditor);
            }
        }

        private void UntrackItem(IItemViewModel ioddItem)
        {
            if (!_trackableItems.ContainsKey(ioddItem))
            {
                return;
            }

            var trackableItem = _trackableItems[ioddItem];
            _changeTracker.Remove(trackableItem.ItemContext);

            // Undo runs only for LocallyChanged or Error states, so a hidden item does not keep an
            // unsaved or failed value.
            if (trackableItem.ValueEditor.State == ItemState.LocallyChanged ||
                trackableItem.ValueEditor.State == ItemState.Error)
            {
                trackableItem.ItemContext.Undo();
            }
        }

        private IEnumerable<IItemViewModel> GetChildren(IItemViewModel ioddItem)
        {
            return ioddItem.GetChildren();
        }

        private IEnumerable<IItemViewModel> GetVisibleChildren(IItemViewModel ioddItem)
        {
            return ioddItem.GetVisibleChildren();
        }

        private struct TrackableItem
        {
            public ItemContext ItemContext;
            public ValueViewModel ValueEditor;
        }
    }
}
