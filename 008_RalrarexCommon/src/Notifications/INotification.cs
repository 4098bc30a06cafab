/*
 * Notification record with text, details, type, time, transient flag, display duration, history
 * flag and action; it raises PropertyChanged, so bound views can follow changes to its values.
 */
using System;
using System.ComponentModel;

namespace Ralrarex.Common.Notifications
{
    public interface INotification : INotifyPropertyChanged
    {
        string Text { get; }
        string Details { get; }
        NotificationType NotificationType { get; }
        DateTime Time { get; }
        bool IsInTransientState { get; }
        DisplayDuration TemporaryDisplayDuration { get; }
        bool AddToHistory { get; }
        NotificationAction Action { get; }
    }
}
