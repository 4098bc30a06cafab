/*
 * Shows and controls one CAN channel: its state, its baud rate list and the commands to
 * auto-detect the baud rate or reset the channel. UpdateCurrentItem takes a new channel, rebuilds
 * the baud rate drop-down from it and reads its state. Activation and deactivation attach and
 * detach the channel and topology-document event handlers, which keep the drop-down and state
 * current. The DetectingBaudRate and ResettingChannel flags gate both commands, so only one
 * long-running channel operation runs at a time. IsGroupAssociatedWith must have stored a topology
 * document before activation or a drop-down rebuild, because both dereference it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    /// <summary>
    /// Group panel for a CAN channel, shown only next to a channel topology document and first in
    /// sort order.
    /// </summary>
    public class CanChannelViewModel : GroupContentViewModelBase
    {
        private static readonly ILogger Logger = Common.Logging.Logger<CanChannelViewModel>.Create();
        private readonly INotificationService _notificationService;
        private ICanChannel _canChannel;
        private DeviceState _channelState;
        private bool _detectingBaudRate;
        private bool _resettingChannel;
        private CanChannelTopologyDocViewModel _canChannelTopologyDocVm;

        public DropDownViewModel CanBaudRateViewModel { get; } = new DropDownViewModel();

        public CanChannelViewModel(
            INotificationService notificationService,
            IHelpTipServiceAllocator helpTipServiceAllocator)
        {
            _notificationService = notificationService;
            var key = "Connectivity.CanChannelInfo";
            helpTipServiceAllocator.Assign(this, key);
        }

        public override int SortingIndex => 0;

        public override string DisplayName => "Channel Info";

        /// <summary>
        /// Guard for the DetectBaudRate action: false while either operation runs, when the channel
        /// cannot detect its rate, or when the channel is already in use. It reads _canChannel, so
        /// it is only valid after UpdateCurrentItem has supplied a channel.
        /// </summary>
        public bool CanDetectBaudRate
        {
            get => !DetectingBaudRate &&
                   !ResettingChannel &&
                   _canChannel.CanDetectBaudRate &&
                   !_canChannel.IsAlreadyInUse;
        }

        /// <summary>
        /// Guard for ResetChannel: unlike CanDetectBaudRate it does not ask whether the channel
        /// supports detection, only whether it is busy or already in use.
        /// </summary>
        public bool CanResetChannel
        {
            get => !ResettingChannel &&
                   !DetectingBaudRate &&
                   !_canChannel.IsAlreadyInUse;
        }

        public bool DetectingBaudRate
        {
            get => _detectingBaudRate;
            set
            {
                // Set returns true only on a real change, so both guards are re-announced only
                // when the flag flips and bound buttons re-evaluate their enabled state.
                if (Set(ref _detectingBaudRate, value))
                {
                    NotifyOfPropertyChange(nameof(CanResetChannel));
                    NotifyOfPropertyChange(nameof(CanDetectBaudRate));
                }
            }
        }

        public DeviceState ChannelState
        {
            get => _channelState;
            private set => Set(ref _channelState, value);
        }

        public bool ResettingChannel
        {
            get => _resettingChannel;
            private set
            {
                // Same pattern as DetectingBaudRate: both guards depend on this flag, so both are
                // re-raised.
                if (Set(ref _resettingChannel, value))
                {
                    NotifyOfPropertyChange(nameof(CanResetChannel));
                    NotifyOfPropertyChange(nameof(CanDetectBaudRate));
                }
            }
        }

        /// <summary>
        /// Runs detection off the UI thread and hands the task to the notification service with a
        /// 10-second display. The completion texts are lambdas, so task.Result is only read when
        /// they are evaluated rather than while detection is still running. If detection throws,
        /// the exception is swallowed and the drop-down is left unchanged, but DetectingBaudRate is
        /// still cleared afterwards.
        /// </summary>
        public async Task DetectBaudRate()
        {
            DetectingBaudRate = true;
            var task = Task.Run(() => _canChannel.DetectBaudRate());
            var taskOptions = new TaskOptions("Detecting baud rate...", "This may take up to 10 seconds.");

            taskOptions.AddCompletionInfo(
                () => task.Result ? "Baud rate detected" : "Baud rate detection failed",
                () => task.Result
                    ? $"Detected baud rate: {EnumUtils.GetDescription(_canChannel.CurrentBaudRate)}"
                    : "Couldn't automatically detect baud rate");

            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For10Seconds));

            try
            {
                if (await task)
                {
                    // Selects the drop-down item whose content equals the newly detected rate;
                    // FirstOrDefault leaves the selection null if that rate is not in the list.
                    CanBaudRateViewModel.CurrentItem = CanBaudRateViewModel.Items.FirstOrDefault(
                        x => x.Content.Equals(_canChannel.CurrentBaudRate));
                }
            }
            catch
            {
                // ignored
            }

            DetectingBaudRate = false;
        }

        /// <summary>
        /// Resets the channel on a worker thread; failures are logged, and the finally block clears
        /// ResettingChannel on success or failure, so the guards become true again.
        /// </summary>
        public async Task ResetChannel()
        {
            ResettingChannel = true;

            var task = Task.Run(() =>
            {
                _canChannel.Reset();
            });

            try
            {
                await task;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error during ResetChannel");
            }
            finally
            {
                ResettingChannel = false;
            }
        }

        /// <summary>
        /// Accepts only topology documents and remembers the matched one, because the drop-down
        /// logic reads its BaudRateScanActive flag.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (doc is not CanChannelTopologyDocViewModel canOpenDocViewModel)
            {
                return false;
            }

            _canChannelTopologyDocVm = canOpenDocViewModel;
            return true;
        }

        /// <summary>
        /// While the document runs a baud rate scan, the drop-down is locked. This handler looks
        /// only at the scan flag, whereas a full rebuild also requires CanChangeCurrentBaudRate.
        /// </summary>
        private void CanChannelTopologyDocVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(CanChannelTopologyDocViewModel.BaudRateScanActive)))
            {
                CanBaudRateViewModel.IsDropDownAllowed = !_canChannelTopologyDocVm.BaudRateScanActive;
            }
        }

        /// <summary>
        /// Items that are not CAN channels are ignored after base processing, so the previous
        /// channel stays shown.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item.ItemModel is not ICanChannel canChannel)
            {
                return;
            }

            // While active, handlers move from the old channel to the new one; while inactive, the
            // channel is only stored and OnActivateAsync attaches them later.
            if (IsActive)
            {
                _canChannel?.Do(x => x.BaudRateChanged -= CanChannelBaudRateChanged);
                _canChannel?.Do(x => x.StateChanged -= CanChannelStateChanged);
                canChannel.BaudRateChanged += CanChannelBaudRateChanged;
                canChannel.StateChanged += CanChannelStateChanged;
            }

            _canChannel = canChannel;

            UpdateBaudRateSelectionViewModel();
            UpdateState();

            // Raises change notifications for every property, so the guards and ChannelState are
            // re-read for the new channel.
            Refresh();
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);

            _canChannelTopologyDocVm.PropertyChanged += CanChannelTopologyDocVm_PropertyChanged;

            // Handlers are attached on activation and detached on deactivation; a channel
            // swapped in while active has them moved over in UpdateCurrentItem.
            _canChannel?.Do(x => x.BaudRateChanged += CanChannelBaudRateChanged);
            _canChannel?.Do(x => x.StateChanged += CanChannelStateChanged);

            UpdateState();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);

            // Detaching here matches the attach in OnActivateAsync, so repeated activation does
            // not stack handlers.
            _canChannelTopologyDocVm.PropertyChanged -= CanChannelTopologyDocVm_PropertyChanged;

            _canChannel?.Do(x => x.BaudRateChanged -= CanChannelBaudRateChanged);
            _canChannel?.Do(x => x.StateChanged -= CanChannelStateChanged);
        }

        private void CanChannelBaudRateChanged(object sender, BaudRateChangedEventArgs e)
        {
            UpdateBaudRateSelectionViewModel();
        }

        private void CanChannelStateChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            // With no channel yet, the state falls back to Offline.
            ChannelState = _canChannel?.State ?? DeviceState.Offline;
        }

        /// <summary>
        /// Rebuilds the drop-down from the channel's supported rates and marks the one equal to the
        /// current rate. ItemSelected is detached first, so any selection raised while the list is
        /// rebuilt is not written back to the channel. The -= before += also keeps exactly one
        /// subscription across repeated rebuilds.
        /// </summary>
        private void UpdateBaudRateSelectionViewModel()
        {
            CanBaudRateViewModel.ItemSelected -= CanBaudRateSelected;
            CanBaudRateViewModel.Items.Clear();

            foreach (var baudRate in _canChannel.SupportedBaudRates)
            {
                var addedItem = new DropDownItemViewModel(baudRate);
                CanBaudRateViewModel.Items.Add(addedItem);

                if (baudRate == _canChannel.CurrentBaudRate)
                {
                    CanBaudRateViewModel.CurrentItem = addedItem;
                }
            }

            // Editing is allowed only if the channel permits changing its rate and no scan is
            // running on the topology document.
            CanBaudRateViewModel.IsDropDownAllowed
                = _canChannel.CanChangeCurrentBaudRate && !_canChannelTopologyDocVm.BaudRateScanActive;

            CanBaudRateViewModel.ItemSelected += CanBaudRateSelected;
        }

        /// <summary>
        /// Writes the user's choice to the channel; items whose content is not a BaudRate are
        /// ignored.
        /// </summary>
        private void CanBaudRateSelected(object sender, DropDownItemViewModel e)
        {
            if (e.Content is BaudRate cob)
                _canChannel.CurrentBaudRate = cob;
        }
    }
}
