using System;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Something the user can do from a notification, e.g. open the folder of a saved file.
    /// </summary>
    public class NotificationAction
    {
        private readonly Action _action;

        /// <param name="showInHistory">True: the action is offered in the notification history as
        /// well, not only on the toast.</param>
        public NotificationAction(Action action, string description, bool showInHistory = false)
        {
            _action = action ?? throw new ArgumentNullException(nameof(action));
            Description = description;
            ShowInHistory = showInHistory;
        }

        public string Description { get; }

        public bool ShowInHistory { get; }

        public void Invoke()
        {
            _action();
        }
    }
}
