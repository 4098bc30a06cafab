using System.Threading.Tasks;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// Notifications the plugins show for tasks of their own.
    /// </summary>
    public static class NotificationServiceExtensions
    {
        /// <summary>
        /// Shows the progress of a task that transfers all parameters of a device, and its outcome.
        /// The returned task completes once the notification is shown, not with the transfer.
        /// </summary>
        public static Task NotifyReadAllParameters(this INotificationService notificationService, Task task, IProgressType progress)
        {
            var options = new TaskOptions("Transferring parameters...", string.Empty, progress);
            options.AddCompletionInfo("Parameters transferred");
            options.AddFaultedInfo("Parameter transfer failed");
            notificationService.Notify(task, options);
            return Task.CompletedTask;
        }
    }
}
