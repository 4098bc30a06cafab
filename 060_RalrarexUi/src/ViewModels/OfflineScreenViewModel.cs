/*
 * Shows whether the internet can be reached and re-checks it on a fixed interval. On activation,
 * and then on every ping-timer tick, it stops both timers and checks connectivity synchronously
 * through the network-state service. It then updates the message and progress indicator, restarts
 * the ping timer and starts a one-second countdown to the next check. CanContinue becomes true
 * only after a successful check. Continue and Exit publish events on the event aggregator.
 * Deactivation stops both timers.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Services;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ralrarex.Ui.ViewModels
{
    public class OfflineScreenViewModel : Screen
    {
        private readonly Timer _countdownTimer;
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkStateService _networkStateService;
        private readonly Timer _pingTimer;
        private readonly TimeSpan _refreshInterval;
        private bool _canContinue;
        private bool _connected;
        private string _countdownMessage;
        private string _message;
        private int _secondsUntilRefresh;

        public TaskProgressIndicatorViewModel ProgressIndicatorVm { get; } = new TaskProgressIndicatorViewModel(false, 1000);

        public OfflineScreenViewModel(IEventAggregator eventAggregator,
            INetworkStateService networkStateService,
            TimeSpan refreshInterval)
        {
            _eventAggregator = eventAggregator;
            _networkStateService = networkStateService;
            _refreshInterval = refreshInterval;
            // The timer is created but not started here. The first check in OnActivateAsync starts
            // it, and its period equals the refresh interval.
            _pingTimer = new Timer(refreshInterval.TotalMilliseconds);
            _pingTimer.Elapsed += PingTimerOnElapsed;
            // Drives the countdown text once a second. It only runs after a check has finished.
            _countdownTimer = new Timer(1000) { Enabled = false };
            _countdownTimer.Elapsed += CountdownTimerOnElapsed;
        }

        public string CountdownMessage
        {
            get => _countdownMessage;
            set => Set(ref _countdownMessage, value);
        }

        public bool CanContinue
        {
            get => _canContinue;
            private set => Set(ref _canContinue, value);
        }

        public string Message
        {
            get => _message;
            set
            {
                if (value == _message)
                {
                    return;
                }

                _message = value;
                NotifyOfPropertyChange(nameof(Message));
            }
        }

        public Task Continue()
        {
            return _eventAggregator.PublishOnCurrentThreadAsync(new CloseAndLoginEvent());
        }

        public Task Exit()
        {
            return _eventAggregator.PublishOnCurrentThreadAsync(new RequestShutdownEvent());
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            StopTimers();
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            // Runs the first check at once instead of after a full interval, and off the calling
            // thread because the check blocks. The handler ignores its arguments, so nulls are
            // passed.
            await Task.Run(() => { PingTimerOnElapsed(null, null); }, cancellationToken);
        }

        private bool CheckInternetConnection()
        {
            // .Result blocks the calling thread until the service's task completes. The callers
            // are the timer thread or the Task.Run above.
            return _networkStateService.GetIsConnectedToInternet().Result;
        }

        private void StopTimers()
        {
            _pingTimer.Stop();
            _countdownTimer.Stop();
        }

        private void CountdownTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // With a 5 s interval, the direct call shows "Refreshing in 5..." and the ticks then
            // show 4, 3, 2 and 1. From 0 on the text is empty while the counter keeps falling.
            // When connected, the text is always empty.
            CountdownMessage = _connected || _secondsUntilRefresh <= 0
                ? string.Empty
                : $"Refreshing in {_secondsUntilRefresh}...";

            _secondsUntilRefresh--;
        }

        private void PingTimerOnElapsed(object sender, EventArgs e)
        {
            // Both timers are stopped so no tick starts while the possibly slow check runs, and
            // the countdown freezes meanwhile.
            _pingTimer.Stop();
            _countdownTimer.Stop();
            ProgressIndicatorVm.State = TaskProgressIndicatorViewModel.StateEnum.InProgress;
            Message = "Checking connection...";
            CountdownMessage = string.Empty;

            _connected = CheckInternetConnection();
            Message = _connected ? "Connection available." : "No connection available.";
            ProgressIndicatorVm.State = _connected
                ? TaskProgressIndicatorViewModel.StateEnum.Successful
                : TaskProgressIndicatorViewModel.StateEnum.Failed;

            // Restarted only after the check, so the next check comes one full interval after this
            // one ends.
            _pingTimer.Start();

            // Fractional seconds are truncated, e.g. 7.9 s gives 7.
            _secondsUntilRefresh = (int)_refreshInterval.TotalSeconds;

            // Called directly so the first countdown value appears at once rather than one second
            // later.
            CountdownTimerOnElapsed(null, null);
            _countdownTimer.Start();
            CanContinue = _connected;
        }

        /// <summary>
        /// Empty marker event that Continue publishes on the event aggregator.
        /// </summary>
        public class CloseAndLoginEvent : ISharedEvent { }

        public class OfflineScreenCloseAndRegisterEvent : ISharedEvent { }
    }
}
