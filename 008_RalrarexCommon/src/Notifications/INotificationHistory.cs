/*
 * Notification history that acts as a sink and as a Caliburn.Micro handler of
 * NewNotificationMessage; it exposes stored items, a change event, and asynchronous clearing and
 * single-item removal.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Common.Notifications
{
    public interface INotificationHistory : INotificationSink, IHandle<NewNotificationMessage>
    {
        event NotifyCollectionChangedEventHandler NotificationsChanged;

        ICollection<INotification> Items { get; }

        Task ClearAll();

        Task RemoveItem(INotification item);
    }
}
