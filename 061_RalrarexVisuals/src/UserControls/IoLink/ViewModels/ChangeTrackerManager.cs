/*
 * Decides which value editors the change tracker watches, based on which items in the menu trees
 * are currently visible. Editors are registered per item with AddTrackableItem first. InitTracking
 * then flattens the menus, tracks registered items reachable through visible children and listens
 * to IsVisible on conditional nodes. A node that becomes visible inside the visible tree has its
 * visible leaves tracked; a node that hides has all its leaves untracked and their unsaved values
 * undone. Reset, also run by Dispose, unsubscribes and clears everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ChangeTrackerManager : IChangeTrackerManager, IDisposable
    {
        private readonly IChangeTracker _changeTracker;
        /// <summary>
        /// Every item under the menus, hidden ones included. It stays null until InitTracking runs.
        /// </summary>
        private IIoddItem[] _allItems;
        private readonly ICollection<IIoddItem> _menus = new List<IIoddItem>();
        private readonly Dictionary<IIoddItem, TrackableItem> _trackableItems = new Dictionary<IIoddItem, TrackableItem>();

        public ChangeTrackerManager(IChangeTracker changeTracker)
        {
            _changeTracker = changeTracker;
        }

        public void AddTrackableItem(IIoddItem ioddItem, ItemContext itemContext, ValueViewModel valueEditor)
        {
            // Dictionary.Add throws if the same item is registered twice, so each item has one
            // editor.
            _trackableItems.Add(ioddItem, new TrackableItem { ItemContext = itemContext, ValueEditor = valueEditor });
        }

        public void InitTracking(IEnumerable<IIoddItem> menus)
        {
            _menus.AddValidRange(menus);

            // Walks all children, not just visible ones, so hidden conditional nodes can also be
            // subscribed to below.
            _allItems = _menus.SelectMany(x => x.GetSelfAndDescendants(GetChildren)).ToArray();


            // At start, only items reachable through visible children are tracked.
            GetVisibleItems().Apply(TrackItem);

            // Hidden conditional nodes are subscribed too, so that they can start tracking once
            // they are shown.
            _allItems.OfType<IoddConditionalNodeItemViewModel>().Apply(x => x.PropertyChanged += ItemOnPropertyChanged);
        }

        public void Reset()
        {
            // Null when InitTracking was never called.
            if(_allItems != null)
            {
                _allItems.OfType<IoddConditionalNodeItemViewModel>().Apply(x => x.PropertyChanged -= ItemOnPropertyChanged);
                _allItems.Apply(UntrackItem);
            }

            _menus.Clear();
            // Registrations are dropped as well, so editors must be added again before the next
            // InitTracking.
            _trackableItems.Clear();
        }

        public void Dispose()
        {
            Reset();
        }

        private IIoddItem[] GetVisibleItems()
        {
            // Recomputed on each call from the current visibility.
            return _menus.SelectMany(x => x.GetSelfAndDescendants(GetVisibleChildren)).ToArray();
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is IoddConditionalNodeItemViewModel conditionalNodeItem)
                || !e.PropertyName.Equals(nameof(IoddConditionalNodeItemViewModel.IsVisible)))
            {
                return;
            }

            // A node that turns visible under a hidden ancestor is not in the visible tree, so its
            // leaves stay untracked.
            if (conditionalNodeItem.IsVisible && IsPartOfVisibleTree(conditionalNodeItem))
            {
                conditionalNodeItem.GetLeaves(GetVisibleChildren).Apply(TrackItem);
            }

            if (!conditionalNodeItem.IsVisible)
            {
                // Uses all children, so leaves below nested hidden nodes are also untracked.
                conditionalNodeItem.GetLeaves(GetChildren).Apply(UntrackItem);
            }
        }

        private bool IsPartOfVisibleTree(IIoddItem ioddItem)
        {
            // Rebuilds the whole visible tree on each check.
            return GetVisibleItems().Contains(ioddItem);
        }

        private void TrackItem(IIoddItem ioddItem)
        {
            // Items without a registered editor are skipped.
            if (!_trackableItems.ContainsKey(ioddItem)) return;
            _changeTracker.Add(_trackableItems[ioddItem].ItemContext, _trackableItems[ioddItem].ValueEditor);
        }

        /// <summary>
        /// This also undo unsaved local changes.
        /// </summary>
        private void UntrackItem(IIoddItem ioddItem)
        {
            if (!_trackableItems.ContainsKey(ioddItem)) return;
            var trackable = _trackableItems[ioddItem];

            _changeTracker.Remove(trackable.ItemContext);// Wants to run on UI thread

            // Remove detaches the handler before its first await, so the state change caused by
            // Undo does not reach the tracker.
            if (trackable.ValueEditor.State == ItemState.LocallyChanged
                || trackable.ValueEditor.State == ItemState.Error)
                trackable.ItemContext.Undo();
        }

        private IEnumerable<IIoddItem> GetChildren(IIoddItem ioddItem)
        {
            return ioddItem.GetChildren();
        }

        private IEnumerable<IIoddItem> GetVisibleChildren(IIoddItem ioddItem)
        {
            return ioddItem.GetVisibleChildren();
        }

        /// <summary>
        /// Pairs the context and editor registered for one item.
        /// </summary>
        private struct TrackableItem
        {
            public ItemContext ItemContext;
            public ValueViewModel ValueEditor;
        }
    }
}
