using System;
using Ralrarex.Common.Notifications;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// What the notification of a background task says while it runs and after it has completed,
    /// faulted or been canceled. An outcome with no info added keeps the running texts.
    /// </summary>
    public class TaskOptions
    {
        public TaskOptions(string text, string details, IProgressType progress = null)
        {
            Text = text;
            Details = details;
            Progress = progress;
        }

        public string Text { get; }

        public string Details { get; }

        public IProgressType Progress { get; }

        public OutcomeInfo CompletionInfo { get; private set; }

        public OutcomeInfo FaultedInfo { get; private set; }

        public OutcomeInfo CanceledInfo { get; private set; }

        public TaskOptions AddCompletionInfo(string text, string details = null, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Success)
        {
            CompletionInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        /// <summary>
        /// The texts are made when the task has completed, from what it left (such as the file it
        /// wrote).
        /// </summary>
        public TaskOptions AddCompletionInfo(Func<string> text, Func<string> details, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Success)
        {
            CompletionInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        /// <summary>
        /// With no details, the notification shows the message of the task's exception.
        /// </summary>
        public TaskOptions AddFaultedInfo(string text, string details = null, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Error)
        {
            FaultedInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        /// <summary>
        /// The texts are made when the task has faulted, from what it left (such as the items that
        /// failed).
        /// </summary>
        public TaskOptions AddFaultedInfo(Func<string> text, Func<string> details, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Error)
        {
            FaultedInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        public TaskOptions AddCanceledInfo(string text, string details = null, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Warning)
        {
            CanceledInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        public TaskOptions AddCanceledInfo(Func<string> text, Func<string> details, NotificationAction action = null,
            NotificationType notificationType = NotificationType.Warning)
        {
            CanceledInfo = new OutcomeInfo(text, details, action, notificationType);
            return this;
        }

        public class OutcomeInfo
        {
            private readonly Func<string> _text;
            private readonly Func<string> _details;

            public OutcomeInfo(string text, string details, NotificationAction action, NotificationType notificationType)
                : this(() => text, () => details, action, notificationType)
            {
            }

            public OutcomeInfo(Func<string> text, Func<string> details, NotificationAction action, NotificationType notificationType)
            {
                _text = text;
                _details = details;
                Action = action;
                NotificationType = notificationType;
            }

            public string Text => _text?.Invoke();

            public string Details => _details?.Invoke();

            public NotificationAction Action { get; }

            public NotificationType NotificationType { get; }
        }
    }
}
