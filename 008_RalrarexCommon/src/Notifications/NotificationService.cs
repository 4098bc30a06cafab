/*
 * Posts each notification as a NewNotificationMessage on the event aggregator, and the typed
 * helpers wrap their text in a UserNotification of one type. For a task, a TaskNotification is
 * posted first in its transient state. A continuation then fills in the outcome on that same
 * object once the task ends, so no second message is sent. Finish chooses the outcome info by
 * whether the task faulted, was canceled or completed.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.BackgroundTasks;
using Caliburn.Micro;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Posts each notification as a <see cref="NewNotificationMessage"/> on the event aggregator,
    /// where the toast bar and the history pick it up. A task's notification is posted at once in
    /// its transient state and takes the texts of the task's outcome when the task ends.
    /// </summary>
    public class NotificationService : INotificationService
    {
        private static readonly ILogger Logger = Logger<NotificationService>.Create();

        private readonly IEventAggregator _eventAggregator;

        public NotificationService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void Notify(UserNotification notification)
        {
            // The returned task is discarded, so asynchronous handlers may still be running when
            // Notify returns.
            _eventAggregator.PublishOnCurrentThreadAsync(new NewNotificationMessage(notification));
        }

        public void Notify(Task task, TaskOptions options, DisplayOptions displayOptions = null)
        {
            var notification = new TaskNotification(options, displayOptions);
            Notify(notification);
            // Runs on a thread-pool thread whatever the task's outcome, so the notification's
            // property changes arrive from that thread.
            task.ContinueWith(t => Finish(notification, options, t), TaskScheduler.Default);
        }

        public void NotifySuccess(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null)
        {
            Notify(new UserNotification(NotificationType.Success, text, details, displayOptions, action));
        }

        public void NotifyInfo(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null)
        {
            Notify(new UserNotification(NotificationType.Info, text, details, displayOptions, action));
        }

        public void NotifyWarning(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null)
        {
            Notify(new UserNotification(NotificationType.Warning, text, details, displayOptions, action));
        }

        public void NotifyError(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null)
        {
            Notify(new UserNotification(NotificationType.Error, text, details, displayOptions, action));
        }

        private static void Finish(TaskNotification notification, TaskOptions options, Task task)
        {
            TaskOptions.OutcomeInfo info;
            var type = NotificationType.Success;
            if (task.IsFaulted)
            {
                // Faulted tasks are logged as warnings with their innermost exception.
                Logger.Warning(task.Exception?.GetBaseException(), $"Task \"{options.Text}\" failed.");
                info = options.FaultedInfo;
                type = NotificationType.Error;
            }
            else if (task.IsCanceled)
            {
                info = options.CanceledInfo;
                type = NotificationType.Warning;
            }
            else
            {
                info = options.CompletionInfo;
            }

            // An info's own type wins over the state's type. With no info, e.g. a canceled task
            // without CanceledInfo, only the type changes and the progress texts stay.
            notification.NotificationType = info?.NotificationType ?? type;
            if (info != null)
            {
                notification.Text = info.Text;
                // Without details given, a fault shows the innermost exception's message, and
                // success or cancellation shows an empty string.
                notification.Details = info.Details ?? (task.IsFaulted ? task.Exception?.GetBaseException().Message : string.Empty);
                notification.Action = info.Action;
            }

            // Cleared last, so listeners see the final texts and type when the transient state
            // ends.
            notification.IsInTransientState = false;
        }
    }
}
