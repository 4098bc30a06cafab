/*
 * Carries a notification's texts, type, action and display options, raising PropertyChanged
 * through Set when a mutable property takes a new value. Time and AddToHistory are fixed at
 * construction. A null DisplayOptions falls back to the default: five seconds, added to history.
 */
using System;
using Caliburn.Micro;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// A notification as the notification service posts it. While it is in its transient state
    /// (a task still running) its texts and type may change, each change being announced.
    /// </summary>
    public class UserNotification : PropertyChangedBase, INotification
    {
        private string _text;
        private string _details;
        private NotificationType _notificationType;
        private bool _isInTransientState;
        private NotificationAction _action;
        private readonly DisplayOptions _displayOptions;

        public UserNotification(NotificationType notificationType, string text, string details,
            DisplayOptions displayOptions = null, NotificationAction action = null)
        {
            displayOptions ??= new DisplayOptions();
            _notificationType = notificationType;
            _text = text;
            _details = details;
            _action = action;
            _displayOptions = displayOptions;
            AddToHistory = displayOptions.AddToHistory;
            // Local time of creation; for a task notification this is when the task started, not
            // when it ended.
            Time = DateTime.Now;
        }

        public string Text
        {
            get => _text;
            set => Set(ref _text, value);
        }

        public string Details
        {
            get => _details;
            set => Set(ref _details, value);
        }

        public NotificationType NotificationType
        {
            get => _notificationType;
            set => Set(ref _notificationType, value);
        }

        public DateTime Time { get; }

        public bool IsInTransientState
        {
            get => _isInTransientState;
            set => Set(ref _isInTransientState, value);
        }

        /// <summary>
        /// Read afresh from the current type, so a task ending in Error switches to ErrorDuration;
        /// no change event is raised for it.
        /// </summary>
        public DisplayDuration TemporaryDisplayDuration =>
            NotificationType == NotificationType.Error ? _displayOptions.ErrorDuration : _displayOptions.Duration;

        public bool AddToHistory { get; }

        public NotificationAction Action
        {
            get => _action;
            set => Set(ref _action, value);
        }
    }
}
