/*
 * Collects notifications from NewNotificationMessage handling, newest at index 0, skipping those
 * whose AddToHistory is false. Adding, removing or clearing is forwarded through
 * NotificationsChanged with this history as sender.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Keeps every posted notification that asks to go into the history, newest first.
    /// </summary>
    public class NotificationHistory : INotificationHistory
    {
        private readonly ObservableCollection<INotification> _items = new ObservableCollection<INotification>();

        public NotificationHistory()
        {
            // The args pass through unchanged; only the sender becomes the history.
            _items.CollectionChanged += (sender, e) => NotificationsChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler NotificationsChanged;

        /// <summary>
        /// The live collection: changes made through it also raise NotificationsChanged.
        /// </summary>
        public ICollection<INotification> Items => _items;

        public Task HandleAsync(NewNotificationMessage message, CancellationToken cancellationToken)
        {
            if (message.Notification.AddToHistory)
            {
                // Inserting at 0 keeps the newest first; a notification posted twice appears
                // twice.
                _items.Insert(0, message.Notification);
            }

            return Task.CompletedTask;
        }

        public Task ClearAll()
        {
            _items.Clear();
            return Task.CompletedTask;
        }

        public Task RemoveItem(INotification item)
        {
            // An item not in the list changes nothing and raises no event.
            _items.Remove(item);
            return Task.CompletedTask;
        }
    }
}
