/*
 * Presents one notification as a toast. It turns Notification property changes into change notices
 * for the toast's own properties, shows a task notification's progress as ProgressText, and closes
 * itself once the notification leaves its transient state. Closing waits out the display duration
 * on a background task, then raises Closing on the UI thread. Dispose detaches the property and
 * progress handlers.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ToastViewModel : ToastViewModelBase
    {
        private readonly PropertyChangedDistributor _pcd;
        private Action _progressDisposeAction;

        public ToastViewModel(INotification notification, EventHandler closingEventHandler = null)
            : base(notification)
        {
            // The handler is attached before the check at the end of the constructor, so a toast
            // that closes at once still reaches it.
            if (closingEventHandler != null)
            {
                Closing += closingEventHandler;
            }
            
            // Each Add pairs a Notification property name with a callback that raises the toast
            // properties derived from it, e.g. a new Details value raises MessageText.
            _pcd = new PropertyChangedDistributor(Notification);
            _pcd.Add(nameof(Notification.NotificationType), () =>
            {
                NotifyOfPropertyChanges(nameof(Notification.NotificationType),
                    nameof(ShowProgressAnimation),
                    nameof(ProgressText));
            });

            _pcd.Add(nameof(Notification.Text), () => { NotifyOfPropertyChange(nameof(Title)); });
            _pcd.Add(nameof(Notification.Details), () => { NotifyOfPropertyChange(nameof(MessageText)); });
            _pcd.Add(nameof(Notification.Action), () => { NotifyOfPropertyChange(nameof(HasAction)); });
            _pcd.Add(nameof(Notification.Action), () => { NotifyOfPropertyChange(nameof(ActionDescription)); });
            // When IsInTransientState turns false, the close timer starts; a change to true does
            // nothing.
            _pcd.Add(nameof(Notification.IsInTransientState), TriggerClosingIfNotInTransientState);

            if (Notification is TaskNotification taskNotification)
            {
                AttachToProgress(taskNotification.Progress);
            }
            
            // Checks once at construction, so a notification that is already final starts closing
            // without any change event.
            TriggerClosingIfNotInTransientState();
        }

        public bool ShowProgressAnimation =>
            Notification is TaskNotification && NotificationType == NotificationType.Progress;

        /// <summary>
        /// IsDisposed is set first; ToastBarViewModel reads it to skip toasts closed during
        /// construction.
        /// </summary>
        public override void Dispose()
        {
            IsDisposed = true;
            _pcd?.Dispose();
            _progressDisposeAction?.Invoke();
        }

        private void TriggerClosingIfNotInTransientState()
        {
            if (!Notification.IsInTransientState)
            {
                CloseAfter(Notification.TemporaryDisplayDuration);
            }
        }

        private void NotifyOfPropertyChanges(params string[] names)
        {
            names.Apply(NotifyOfPropertyChange);
        }

        /// <summary>
        /// Infinite never closes, and None closes at once on the calling thread; any other duration
        /// waits on the thread pool and then posts Close to the UI thread. Each call starts its own
        /// timer.
        /// </summary>
        private async void CloseAfter(DisplayDuration displayDuration)
        {
            if (displayDuration == DisplayDuration.Infinite)
            {
                return;
            }

            if (displayDuration == DisplayDuration.None)
            {
                Close();
                return;
            }

            await Task.Run(async () =>
            {
                await Task.Delay(RemovalTimeToMilliseconds(displayDuration));
                Execute.BeginOnUIThread(Close);
            });
        }

        /// <summary>
        /// Hooks the progress, pushes its current value at once so ProgressText is filled before
        /// the first change, and stores the matching unhook for Dispose; other progress types leave
        /// ProgressText unset.
        /// </summary>
        private void AttachToProgress(IProgressType progress)
        {
            if (progress is CountProgress countProgress)
            {
                countProgress.ProgressChanged += CountProgressOnProgressChanged;
                CountProgressOnProgressChanged(countProgress,
                    new Tuple<int, int>(countProgress.Progress, countProgress.Total));
                _progressDisposeAction = () => countProgress.ProgressChanged -= CountProgressOnProgressChanged;
            }
            else if (progress is PercentageProgress percentageProgress)
            {
                percentageProgress.ProgressChanged += PercentageProgress_ProgressChanged;
                PercentageProgress_ProgressChanged(percentageProgress, percentageProgress.Progress);
                _progressDisposeAction = () => percentageProgress.ProgressChanged -= PercentageProgress_ProgressChanged;
            }
            else if (progress is StringProgress stringProgress)
            {
                stringProgress.ProgressChanged += StringProgress_ProgressChanged;
                StringProgress_ProgressChanged(stringProgress, stringProgress.Progress);
                _progressDisposeAction = () => stringProgress.ProgressChanged -= StringProgress_ProgressChanged;
            }
        }

        private void CountProgressOnProgressChanged(object sender, Tuple<int, int> e)
        {
            // E.g. Progress 3 of Total 10 gives "3 / 10".
            ProgressText = $"{e.Item1} / {e.Item2}";
        }

        private void PercentageProgress_ProgressChanged(object sender, double e)
        {
            // Formatted with the current culture, e.g. 42.5 gives "42.5 %" or "42,5 %".
            ProgressText = $"{e} %";
        }

        private void StringProgress_ProgressChanged(object sender, string e)
        {
            ProgressText = e;
        }

        /// <summary>
        /// Maps each timed duration to its length; CloseAfter handles Infinite and None before
        /// calling it, so those cases are not reached from there.
        /// </summary>
        private TimeSpan RemovalTimeToMilliseconds(DisplayDuration displayDuration)
        {
            switch (displayDuration)
            {
                case DisplayDuration.Infinite:
                    throw new ArgumentException(nameof(displayDuration));
                case DisplayDuration.None:
                    return TimeSpan.Zero;
                case DisplayDuration.For1Second:
                    return TimeSpan.FromSeconds(1);
                case DisplayDuration.For5Seconds:
                    return TimeSpan.FromSeconds(5);
                case DisplayDuration.For10Seconds:
                    return TimeSpan.FromSeconds(10);
                case DisplayDuration.For30Seconds:
                    return TimeSpan.FromSeconds(30);
                case DisplayDuration.For1Minute:
                    return TimeSpan.FromMinutes(1);
                case DisplayDuration.For5Minutes:
                    return TimeSpan.FromMinutes(5);
                default:
                    throw new ArgumentOutOfRangeException(nameof(displayDuration), displayDuration, null);
            }
        }
    }
}
