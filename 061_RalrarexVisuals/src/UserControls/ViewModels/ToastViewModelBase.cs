/*
 * Base for toasts. It exposes a required notification's text, details and action as bindable
 * values and signals removal through Closing.
 */
using System;
using Ralrarex.Common.Notifications;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public abstract class ToastViewModelBase : PropertyChangedBase, IDisposable
    {
        protected readonly INotification Notification;

        protected ToastViewModelBase(INotification notification)
        {
            Notification = notification ?? throw new ArgumentNullException(nameof(notification));
        }

        public virtual NotificationType NotificationType => Notification.NotificationType;

        public string Title => Notification.Text;

        public string MessageText => Notification.Details;

        public bool HasAction => Notification.Action != null;

        public string ActionDescription => Notification.Action?.Description;

        private string _progressText;

        public string ProgressText
        {
            get => _progressText;
            set => Set(ref _progressText, value);
        }

        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Closes even when the notification has no action.
        /// </summary>
        public void InvokeAction()
        {
            Notification.Action?.Invoke();
            Close();
        }

        /// <summary>
        /// A public delegate field rather than an event, subscribed with += like one; Close only
        /// raises it, and the subscriber does the removal and disposal.
        /// </summary>
        public EventHandler Closing;

        public virtual void Close()
        {
            Closing?.Invoke(this, EventArgs.Empty);
        }

        public abstract void Dispose();
    }
}
