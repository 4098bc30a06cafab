/*
 * Wraps one INotification as a row in the notification history. Its time text is computed against
 * today's date and recomputed whenever ISignalDayChanged reports a new day, so the same item moves
 * from "HH:mm" to a dated form after midnight. While the notification is in a transient state, a
 * PropertyChangedDistributor turns changes of Text, Details and NotificationType into change
 * notifications for Title, Details and NotificationType. That distributor is dropped once
 * IsInTransientState becomes false. User actions go to the owning list through ItemChanged (read
 * state or type change) and ItemDeleted (dismiss).
 */
namespace Ralrarex.Ui.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Common.EventHandling;
    using Common.Notifications;
    using Common.Utils;
    using Ralrarex.Visuals.Dialogs;

    public class NotificationsHistoryItemViewModel : PropertyChangedBase, IDisposable
    {
        private readonly ISignalDayChanged _signalDayChanged;
        private readonly IWindowManager _windowManager;

        private bool _isOld;
        /// <summary>
        /// Created only for notifications that start in a transient state; it is null otherwise,
        /// and again after the transient phase ends.
        /// </summary>
        private PropertyChangedDistributor _pcd;

        private string _timeText;

        public NotificationsHistoryItemViewModel(INotification historyItem, IWindowManager windowManager, ISignalDayChanged signalDayChanged)
        {
            HistoryItem = historyItem ?? throw new ArgumentNullException(nameof(historyItem));
            _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
            _signalDayChanged = signalDayChanged;

            _signalDayChanged.DayChanged += DayChangedNotifier_DayChanged;
            // Uses today's date for the first text; later updates use the date carried by the
            // day-changed event.
            UpdateTimeText(DateTime.Today);

            // A notification that is not transient gets no listener, so its Title, Details and
            // type are read once by bindings and not refreshed.
            if (HistoryItem.IsInTransientState)
            {
                _pcd = new PropertyChangedDistributor(HistoryItem);

                _pcd.Add(nameof(INotification.Text), () =>
                {
                    NotifyOfPropertyChange(nameof(Title));
                });

                _pcd.Add(nameof(INotification.Details), () =>
                {
                    NotifyOfPropertyChange(nameof(Details));
                });

                _pcd.Add(nameof(INotification.NotificationType), HandleNotificationTypeChanged);

                // Fires on any change of IsInTransientState; DisposePcd drops the distributor only
                // when the new value is false.
                _pcd.Add(nameof(INotification.IsInTransientState), DisposePcd);
            }
        }

        /// <summary>
        /// Raised by ShowDetails after marking the item read, and when the notification type
        /// changes; the owning list re-raises it as ItemsChanged.
        /// </summary>
        public event EventHandler ItemChanged;

        /// <summary>
        /// Carries the wrapped notification; the item does not remove itself, the subscriber
        /// decides what deletion means.
        /// </summary>
        public event EventHandler<INotification> ItemDeleted;

        public INotification HistoryItem { get; }

        /// <summary>
        /// False means unread; setting it alone raises only PropertyChanged, not ItemChanged.
        /// </summary>
        public bool IsOld
        {
            get => _isOld;
            set => Set(ref _isOld, value);
        }

        public NotificationType NotificationType => HistoryItem.NotificationType;

        public string Title => HistoryItem.Text;

        public string Details => HistoryItem.Details;

        public DateTime Time => HistoryItem.Time;
        public string TimeText
        {
            get => _timeText;
            set => Set(ref _timeText, value);
        }

        public void Dispose()
        {
            _signalDayChanged.DayChanged -= DayChangedNotifier_DayChanged;
            _pcd?.Dispose();
        }

        /// <summary>
        /// Only raises ItemDeleted; removal from the history, and thus from the list, happens in
        /// the handler.
        /// </summary>
        public void DismissNotification()
        {
            ItemDeleted?.Invoke(this, HistoryItem);
        }

        /// <summary>
        /// The item is marked read and ItemChanged is raised before the dialog opens, so the unread
        /// badge updates while the dialog is still showing.
        /// </summary>
        public Task ShowDetails()
        {
            IsOld = true;
            InvokeItemChanged();

            var notificationDetails = new NotificationInfoViewModel(HistoryItem);
            var vm = new DialogViewModel("Notification Details", notificationDetails);

            // The returned task completes when the dialog closes.
            return _windowManager.ShowDialogAsync(vm);
        }

        private void InvokeItemChanged()
        {
            ItemChanged?.Invoke(this, EventArgs.Empty);
        }

        private void DayChangedNotifier_DayChanged(object sender, DayChangedEventArgs e)
        {
            UpdateTimeText(e.NewDate);
        }

        private void UpdateTimeText(DateTime currentDate)
        {
            // Compares calendar dates only, so any time earlier the same day still counts as
            // today.
            var isToday = HistoryItem.Time.Date == currentDate.Date;

            // A notification from today shows as "14:05"; one from another day shows the first
            // three letters of its weekday name followed by "dd.MM.yyyy HH:mm".
            var time = isToday
                ? $"{HistoryItem.Time:HH:mm}"
                : $"{HistoryItem.Time.DayOfWeek.ToString().Substring(0, 3)}, {HistoryItem.Time:dd.MM.yyyy HH:mm}";

            TimeText = time;
        }

        private void DisposePcd()
        {
            // Still transient, so the handler leaves the distributor in place and keeps forwarding
            // changes.
            if (HistoryItem.IsInTransientState)
            {
                return;
            }

            _pcd?.Dispose();
            _pcd = null;
        }

        /// <summary>
        /// A type change can move the item in or out of the list's filter and change the badge's
        /// error and warning flags, so the owner is told as well as the bindings.
        /// </summary>
        private void HandleNotificationTypeChanged()
        {
            NotifyOfPropertyChange(nameof(NotificationType));
            InvokeItemChanged();
        }
    }
}
