namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Published on the event aggregator for each notification the notification service posts.
    /// </summary>
    public class NewNotificationMessage
    {
        public NewNotificationMessage(INotification notification)
        {
            Notification = notification;
        }

        public INotification Notification { get; }
    }
}
