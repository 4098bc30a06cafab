using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// The notification of a running task: it starts in its transient state with the progress the
    /// task reports, and takes the outcome's texts when the task ends.
    /// </summary>
    public class TaskNotification : UserNotification
    {
        public TaskNotification(TaskOptions options, DisplayOptions displayOptions)
            : base(NotificationType.Progress, options.Text, options.Details, displayOptions)
        {
            Progress = options.Progress;
            IsInTransientState = true;
        }

        public IProgressType Progress { get; }
    }
}
