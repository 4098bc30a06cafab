/*
 * Entry point for raising notifications in three forms: a prebuilt UserNotification, a Task shown
 * with task options, or text and details at success, info, warning or error level. Each text
 * overload also takes optional display options and an action, both defaulting to null.
 */
using Ralrarex.Common.Services.BackgroundTasks;
using System.Threading.Tasks;

namespace Ralrarex.Common.Notifications
{
    public interface INotificationService
    {
        void Notify(UserNotification notification);
        void Notify(Task task, TaskOptions options, DisplayOptions displayOptions = null);
        void NotifySuccess(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null);
        void NotifyInfo(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null);
        void NotifyWarning(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null);
        void NotifyError(string text, string details, DisplayOptions displayOptions = null, NotificationAction action = null);
    }
}
