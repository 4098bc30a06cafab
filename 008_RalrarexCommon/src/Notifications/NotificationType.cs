namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Severity of a notification.
    /// </summary>
    public enum NotificationType
    {
        Info,
        Success,
        Warning,
        Error
    }
}
