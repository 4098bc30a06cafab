/*
 * Receives notification messages, builds a toast for each on the UI thread, and keeps it in Toasts
 * until the toast raises Closing, which unhooks, removes and disposes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ToastBarViewModel : Screen, INotificationSink,
        IHandle<NewNotificationMessage>
    {
        public Task HandleAsync(NewNotificationMessage message, CancellationToken cancellationToken)
        {
            Execute.OnUIThreadAsync(() =>
            {
                var toast = new ToastViewModel(message.Notification, Toast_Closing);
                // A toast whose duration is None closes inside its constructor, which runs
                // RemoveToast and disposes it, so IsDisposed is already true and it is not added.
                if (!toast.IsDisposed)
                {
                    Toasts.Add(toast);
                }
                
                return Task.CompletedTask;
            });

            // Returns before the toast is added, since the add is queued to the UI thread.
            return Task.CompletedTask;
        }

        public ObservableCollection<ToastViewModelBase> Toasts { get; set; } = new ObservableCollection<ToastViewModelBase>();

        private void Toast_Closing(object sender, EventArgs e)
        {
            if (sender is ToastViewModelBase toast)
            {
                RemoveToast(toast);
            }
        }

        private void RemoveToast(ToastViewModelBase toast)
        {
            toast.Closing -= Toast_Closing;
            Toasts.Remove(toast);
            toast.Dispose();
        }
    }
}
