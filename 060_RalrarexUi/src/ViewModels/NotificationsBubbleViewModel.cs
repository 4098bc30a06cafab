/*
 * Drives a badge that summarises unread notifications from a NotificationsHistoryViewModel. It
 * recomputes once at construction and again on every ItemsChanged event from that view model. Each
 * recompute counts the entries in the history's filtered view that are not marked old, then sets
 * the badge text, tooltip, visibility and the error and warning flags. Dispose detaches the event
 * handler.
 */
namespace Ralrarex.Ui.ViewModels
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Common.Notifications;
    using Common.Utils;
    using Ralrarex.Visuals.UserControls.ViewModels;

    public class NotificationsBubbleViewModel : BubbleViewModel, IDisposable
    {
        /// <summary>
        /// Kept for the object's lifetime so that Dispose can remove the same handler it added.
        /// </summary>
        private readonly NotificationsHistoryViewModel _notificationHistoryVm;

        private bool _anyErrors;
        private bool _anyWarnings;

        public NotificationsBubbleViewModel(NotificationsHistoryViewModel notificationHistoryVm)
        {
            _notificationHistoryVm = notificationHistoryVm ?? throw new ArgumentNullException(nameof(notificationHistoryVm));
            _notificationHistoryVm.ItemsChanged += NotificationHistoryVm_ItemsChanged;

            // Runs once so the badge reflects items already in the history before any change event
            // arrives.
            Update();
        }

        public bool AnyWarnings
        {
            get => _anyWarnings;
            set => Set(ref _anyWarnings, value);
        }

        public bool AnyErrors
        {
            get => _anyErrors;
            set => Set(ref _anyErrors, value);
        }

        public void Dispose()
        {
            _notificationHistoryVm.ItemsChanged -= NotificationHistoryVm_ItemsChanged;
        }

        private void NotificationHistoryVm_ItemsChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void Update()
        {
            // The collection view is read and the bound properties are set inside the UI-thread
            // callback.
            Execute.OnUIThreadAsync(() =>
            {
                // ItemsView is the filtered view, so items hidden by the history's type toggles
                // are not counted as unread.
                var newItems = _notificationHistoryVm.ItemsView.OfType<NotificationsHistoryItemViewModel>()
                    .Where(i => !i.IsOld).ToArray();

                var numNew = newItems.Length;

                Text = numNew.ToNumberString();
                // One item gives "1 unread notification"; three give "3 unread notifications".
                Tooltip = $"{numNew} unread notification{(numNew == 1 ? string.Empty : "s")}";

                // Hidden when the count is 0.
                IsVisible = numNew != 0;

                // Both flags can be true at the same time when the unread items mix errors and
                // warnings.
                AnyErrors = newItems.Any(n => n.NotificationType == NotificationType.Error);
                AnyWarnings = newItems.Any(n => n.NotificationType == NotificationType.Warning);

                return Task.CompletedTask;
            });
        }
    }
}
