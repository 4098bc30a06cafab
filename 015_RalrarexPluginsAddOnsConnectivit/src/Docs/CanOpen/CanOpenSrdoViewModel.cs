/*
 * Shows one tab row for each SRDO in the service and keeps the rows fresh with a dispatcher timer.
 * Activation builds the rows and starts a timer that refreshes every row every 50 ms. Deactivation
 * stops the timer, disposes each row and empties the list, so the next activation builds the rows
 * again from the service.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    using Ralrarex.Common.Devices.CanOpen.Safety;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Visuals.UserControls.CanOpen;
    using Caliburn.Micro;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    public class CanOpenSrdoViewModel : Screen, ITabItem
    {
        /// <summary>
        /// Refresh period in milliseconds, used as the timer interval.
        /// </summary>
        private const double UpdateTimeMs = 50;
        private readonly ISrdoService _srdoService;
        private DispatcherTimer _dispatcherTimer;

        public CanOpenSrdoViewModel(ISrdoService srdoService)
        {
            _srdoService = srdoService;

            DisplayName = "SRDO";
        }

        public ObservableCollection<SrdoViewModel> Srdos { get; set; } = new();

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            foreach (var srdo in _srdoService.Srdos)
            {
                Srdos.Add(new SrdoViewModel(srdo));
            }
            // The timer starts only after the list is filled, so its first tick refreshes every
            // row.
            InitializeUpdateUiTimer();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // stop updating UI
            _dispatcherTimer.Tick -= DispatcherTimer_OnTick;
            _dispatcherTimer.Stop();
            _dispatcherTimer = null;

            // release all the resources
            foreach (var srdo in Srdos)
            {
                srdo.Dispose();
            }
            // Clearing after disposal keeps a later activation from adding a second set of rows
            // next to disposed ones.
            Srdos.Clear();
        }

        private void InitializeUpdateUiTimer()
        {
            _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal)
            {
                Interval = TimeSpan.FromMilliseconds(UpdateTimeMs)
            };
            _dispatcherTimer.Tick += DispatcherTimer_OnTick;
            _dispatcherTimer.Start();
        }

        private void DispatcherTimer_OnTick(object sender, EventArgs e)
        {
            // Stopping the timer during the refresh keeps ticks from piling up when refreshing all
            // rows takes longer than 50 ms. The next interval counts from the end of the refresh.
            _dispatcherTimer.Stop();

            foreach (var srdo in Srdos)
            {
                srdo.Refresh();
            }
            
            _dispatcherTimer.Start();
        }
    }
}
