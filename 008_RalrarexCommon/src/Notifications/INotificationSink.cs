namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Marks a receiver of the notifications that the notification service publishes, such as the
    /// toast bar or the history.
    /// </summary>
    public interface INotificationSink
    {
    }
}
