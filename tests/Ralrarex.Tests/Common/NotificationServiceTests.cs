/*
 * Joins a NotificationService to a Caliburn.Micro EventAggregator that has two subscribers: the
 * test class, which collects each published notification in _received, and a NotificationHistory,
 * which keeps the ones it accepts. Both subscribe on the published thread, so their handlers run
 * inside the publishing call, and the first test can assert straight after notifying. Only the
 * change of a task notification after its task fails is waited for. xUnit builds a new instance
 * for each test, so the lists start empty each time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Xunit;

namespace Ralrarex.Tests.Common
{
    public class NotificationServiceTests : IHandle<NewNotificationMessage>
    {
        private readonly List<INotification> _received = new List<INotification>();
        private readonly NotificationService _service;
        private readonly NotificationHistory _history = new NotificationHistory();

        public NotificationServiceTests()
        {
            var eventAggregator = new EventAggregator();
            eventAggregator.SubscribeOnPublishedThread(this);
            eventAggregator.SubscribeOnPublishedThread(_history);
            _service = new NotificationService(eventAggregator);
        }

        public Task HandleAsync(NewNotificationMessage message, CancellationToken cancellationToken)
        {
            _received.Add(message.Notification);
            return Task.CompletedTask;
        }

        [Fact]
        public void NotificationReachesTheSinksWithItsTypeAndOptions()
        {
            // The first DisplayOptions argument keeps this warning out of the history, so the
            // history's single item must be the info that follows.
            _service.NotifyWarning("Disk full", "Free some space.", new DisplayOptions(false, DisplayDuration.For10Seconds));
            _service.NotifyInfo("Saved", null);

            Assert.Equal("Saved", Assert.Single(_history.Items).Text);
            // Handlers run as each message is published, so index 0 is the warning, which was sent
            // first.
            var notification = _received[0];
            Assert.Equal(NotificationType.Warning, notification.NotificationType);
            Assert.Equal("Disk full", notification.Text);
            Assert.False(notification.AddToHistory);
            Assert.Equal(DisplayDuration.For10Seconds, notification.TemporaryDisplayDuration);
            Assert.False(notification.IsInTransientState);
        }

        [Fact]
        public void TaskNotificationShowsProgressUntilTheTaskFailsThenItsFaultedInfoForTheErrorDuration()
        {
            var task = new TaskCompletionSource();
            var options = new TaskOptions("Connecting device...", "This may take up to 10 seconds.");
            options.AddCompletionInfo("Connected", "The device is connected.");
            options.AddFaultedInfo("Connection failed");

            // The task is still pending, so the notification starts in its transient Progress
            // state.
            _service.Notify(task.Task, options, new DisplayOptions(DisplayDuration.For1Second, DisplayDuration.For5Seconds));

            var notification = Assert.Single(_received);
            Assert.True(notification.IsInTransientState);
            Assert.Equal(NotificationType.Progress, notification.NotificationType);

            // Failing the task changes the same notification object that was already received; no
            // second message is checked.
            task.SetException(new InvalidOperationException("No answer from port 2."));

            // The switch to the error state happens after the task faults, not inside
            // SetException, so it is polled for up to five seconds.
            Assert.True(SpinWait.SpinUntil(() => !notification.IsInTransientState, TimeSpan.FromSeconds(5)));
            Assert.Equal(NotificationType.Error, notification.NotificationType);
            Assert.Equal("Connection failed", notification.Text);
            // Text comes from AddFaultedInfo, Details from the exception's message, and the
            // duration from the second DisplayOptions argument.
            Assert.Equal("No answer from port 2.", notification.Details);
            Assert.Equal(DisplayDuration.For5Seconds, notification.TemporaryDisplayDuration);
        }
    }
}
