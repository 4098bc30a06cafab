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
        Error,
        /// <summary>
        /// A task is still running; its outcome replaces this type.
        /// </summary>
        Progress
    }
}
