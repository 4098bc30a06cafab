/*
 * Keeps a list of item view models in step with an INotificationHistory and exposes it as a
 * filtered view sorted newest first. Change events from the history are moved onto the UI thread
 * and turned into add, remove or clear operations on _items. Each item's ItemDeleted is routed
 * back to the history, so a deletion goes to the history and comes back as a Remove event. The
 * ShowInfo, ShowWarning and ShowError toggles refresh the view through a distributor watching this
 * object. ItemsChanged is raised after changes to membership, the filter or read state, and the
 * bubble badge recounts on it.
 */
namespace Ralrarex.Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using Caliburn.Micro;
    using Common;
    using Common.Communication.Events;
    using Common.EventHandling;
    using Common.Notifications;
    using Common.PluginInterfaces;
    using Common.Utils;

    using MoreLinq;

    public class NotificationsHistoryViewModel : GroupContentViewModelBase
    {
        private readonly INotificationHistory _notificationHistory;
        private readonly PropertyChangedDistributor _pcd;
        private readonly ISignalDayChanged _signalDayChanged;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Backing store; outside code sees it only through ItemsView.
        /// </summary>
        private readonly ObservableCollection<NotificationsHistoryItemViewModel> _items = [];
        /// <summary>
        /// Filter and sort are attached in InitHistory; Source is assigned there last.
        /// </summary>
        private readonly CollectionViewSource _itemsViewSource = new();

        /// <summary>
        /// All notification types are shown by default.
        /// </summary>
        private bool _showError = true;
        private bool _showInfo = true;

        private bool _showWarning = true;

        public NotificationsHistoryViewModel(
            INotificationHistory notificationHistory, IWindowManager windowManager, ISignalDayChanged signalDayChanged)
        {
            _windowManager = windowManager;
            _signalDayChanged = signalDayChanged;
            _notificationHistory = notificationHistory ?? throw new ArgumentNullException(nameof(notificationHistory));
            _notificationHistory.NotificationsChanged += NotificationHistoryOnNotificationsChanged;

            InitHistory();

            // Listens to this object's own PropertyChanged, so setting any of the three toggles
            // through its property re-runs the filter.
            _pcd = new PropertyChangedDistributor(this);
            _pcd.Add(nameof(ShowInfo), RefreshItemsView);
            _pcd.Add(nameof(ShowWarning), RefreshItemsView);
            _pcd.Add(nameof(ShowError), RefreshItemsView);
        }

        public event EventHandler ItemsChanged;

        public ICollectionView ItemsView => _itemsViewSource.View;

        /// <summary>
        /// Evaluated on the filtered view, so an unread item of a hidden type does not count.
        /// </summary>
        public bool HasUnreadNotifications => VisibleItems.Any(i => !i.IsOld);

        public bool HasVisibleNotifications => VisibleItems.Any();

        /// <summary>
        /// Enumerates the view, so it yields only accepted items, newest first.
        /// </summary>
        private IEnumerable<NotificationsHistoryItemViewModel> VisibleItems => ItemsView.OfType<NotificationsHistoryItemViewModel>();

        public bool ShowInfo
        {
            get => _showInfo;
            set => Set(ref _showInfo, value);
        }

        public bool ShowWarning
        {
            get => _showWarning;
            set => Set(ref _showWarning, value);
        }

        public bool ShowError
        {
            get => _showError;
            set => Set(ref _showError, value);
        }

        /// <summary>
        /// Only visible items are marked; unread items of hidden types keep their state.
        /// ItemsChanged is raised once after all of them, because setting IsOld does not raise
        /// ItemChanged.
        /// </summary>
        public void MarkAllVisibleAsOld()
        {
            VisibleItems.Apply(i => i.IsOld = true);

            InvokeItemsChanged();
        }

        public void DeleteAllVisible()
        {
            // The view is copied first because each removal can come back as a Remove event that
            // edits _items while the view would still be enumerated.
            VisibleItems.ToArray().Apply(i => _notificationHistory.RemoveItem(i.HistoryItem));
        }

        public override void Dispose()
        {
            base.Dispose();

            _pcd?.Dispose();
            _itemsViewSource.Filter -= OnFilter;
            _notificationHistory.NotificationsChanged -= NotificationHistoryOnNotificationsChanged;
        }

        /// <summary>
        /// Refresh re-runs OnFilter for every item, after which the derived flags and ItemsChanged
        /// are raised.
        /// </summary>
        private void RefreshItemsView()
        {
            ItemsView.Refresh();
            NotifyOfPropertyChange(nameof(HasVisibleNotifications));
            NotifyOfPropertyChange(nameof(HasUnreadNotifications));

            InvokeItemsChanged();
        }

        private void OnFilter(object sender, FilterEventArgs e)
        {
            // Anything that is not an item view model is left with the event's default Accepted
            // value.
            if (e.Item is not NotificationsHistoryItemViewModel item)
            {
                return;
            }

            // Success is tied to the ShowInfo toggle, and types not listed are always hidden. With
            // ShowInfo false and ShowWarning true, a Success item is hidden and a Warning item is
            // shown.
            var show =
                (ShowInfo && item.NotificationType == NotificationType.Info) ||
                (ShowInfo && item.NotificationType == NotificationType.Success) ||
                (ShowWarning && item.NotificationType == NotificationType.Warning) ||
                (ShowError && item.NotificationType == NotificationType.Error);

            e.Accepted = show;

            UpdateVisibleItemsDict(item, show);
        }

        /// <summary>
        /// Only raises a change for HasVisibleNotifications; it runs once per item each time the
        /// filter runs.
        /// </summary>
        private void UpdateVisibleItemsDict(NotificationsHistoryItemViewModel item, bool visible)
        {
            NotifyOfPropertyChange(nameof(HasVisibleNotifications));
        }

        private void InvokeItemsChanged()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// _items, which backs the view, is changed only inside the UI-thread callback, whatever
        /// thread the history raised the event on.
        /// </summary>
        private void NotificationHistoryOnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Execute.OnUIThread(() =>
            {
                HandleCollectionChange(e);
            });
        }

        /// <summary>
        /// Add, Remove and Reset are translated into list operations; Replace, Move and any other
        /// action throw.
        /// </summary>
        private void HandleCollectionChange(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // OfType drops entries that are not INotification.
                    AddItems(e.NewItems.OfType<INotification>().ToArray());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Matching is by the wrapped notification object, so only view models whose
                    // HistoryItem is among the removed entries go.
                    RemoveItems(e.OldItems.OfType<INotification>().ToArray());
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ClearItems();
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Raised after every handled change, whether or not any visible item was affected.
            NotifyOfPropertyChange(nameof(HasVisibleNotifications));
            NotifyOfPropertyChange(nameof(HasUnreadNotifications));

            InvokeItemsChanged();
        }

        private void ClearItems()
        {
            _items.Apply(i => i.ItemDeleted -= OnItemDeleted);
            _items.Clear();
        }

        private void RemoveItems(ICollection<INotification> items)
        {
            // The matches are copied before removal so that _items is not modified while Where is
            // still enumerating it.
            _items.Where(i => items.Contains(i.HistoryItem))
                .ToArray()
                .Apply(
                    i =>
                    {
                        i.ItemDeleted -= OnItemDeleted;
                        i.ItemChanged -= OnItemChanged;
                        _items.Remove(i);
                    });
        }

        private void AddItems(ICollection<INotification> items)
        {
            // Every view model is built and its handlers attached before any is inserted, so each
            // is subscribed by the time it appears in the view.
            var newItems = new List<NotificationsHistoryItemViewModel>();
            foreach (var item in items)
            {
                var itemViewModel = new NotificationsHistoryItemViewModel(item, _windowManager, _signalDayChanged);
                newItems.Add(itemViewModel);

                itemViewModel.ItemDeleted += OnItemDeleted;
                itemViewModel.ItemChanged += OnItemChanged;
            }

            // Each Add raises a collection change, and the view places the item by time.
            newItems.Apply(i => _items.Add(i));
        }

        private void InitHistory()
        {
            // Existing notifications are wrapped before the view exists; later ones arrive through
            // NotificationsChanged.
            AddItems(_notificationHistory.Items);

            // Filter and sort are registered before Source is assigned, so the view created for
            // _items starts with them applied.
            _itemsViewSource.Filter += OnFilter;
            _itemsViewSource.SortDescriptions.Add(
                new SortDescription(nameof(NotificationsHistoryItemViewModel.Time), ListSortDirection.Descending));

            _itemsViewSource.Source = _items;

            NotifyOfPropertyChange(nameof(HasVisibleNotifications));
            NotifyOfPropertyChange(nameof(HasUnreadNotifications));
        }

        private void OnItemDeleted(object sender, INotification n)
        {
            // Removal goes through the history; the Remove event it raises is what takes the view
            // model out of _items.
            _notificationHistory.RemoveItem(n);
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            // Forwards an item's read-state or type change to listeners of the whole list.
            InvokeItemsChanged();
        }
    }
}
