/*
 * Takes a notification service through a setter method instead of the constructor.
 */
using Ralrarex.Common.Notifications;

namespace Ralrarex.Common.Interfaces
{
    public interface INeedNotificationService
    {
        void SetNotificationService(INotificationService notificationService);
    }
}
