/*
 * Holds view settings for a raw CAN trace document and starts or stops a trace on the selected CAN
 * channel through the trace manager. UpdateCurrentItem sets the channel and looks up its existing
 * trace. StartTrace creates a new trace over the channel's receive and transmit signals and raises
 * TraceStarted. StopTrace stops the trace and raises TraceStopped. After each of these, the
 * CanStartTrace and CanStopTrace guards are re-announced so the UI actions update. Deactivation
 * drops the trace reference, and disposes the trace only when the view is closing.
 */
using System;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Tracing;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public sealed class RawCanSettingsGroupViewModel : GroupContentViewModelBase, ITraceSettings<Sample<CanFrame>>, INotifyPropertyChanged
    {
        private readonly ITraceManager _traceManager;
        private CanChannel _canChannel;
        private bool _j1939Coloring;
        private bool _limitMessageCount;
        private int _messageCountLimit = 25;
        private bool _scrollToBottom = true;
        private ITrace<Sample<CanFrame>> _trace;

        public RawCanSettingsGroupViewModel(ITraceManager traceManager)
        {
            _traceManager = traceManager;
            SortingIndex = 5;
        }

        public event EventHandler<ITrace<Sample<CanFrame>>> TraceStarted;
        public event EventHandler<ITrace<Sample<CanFrame>>> TraceStopped;

        public override string DisplayName => "Settings";

        public bool ScrollToBottom
        {
            get => _scrollToBottom;
            set => Set(ref _scrollToBottom, value);
        }

        public int MessageCountLimit
        {
            get => _messageCountLimit;
            set => Set(ref _messageCountLimit, value);
        }

        public bool LimitMessageCount
        {
            get => _limitMessageCount;
            set => Set(ref _limitMessageCount, value);
        }

        public bool J1939Coloring
        {
            get => _j1939Coloring;
            set => Set(ref _j1939Coloring, value);
        }

        /// <summary>
        /// True when a channel is selected and no trace exists or it has stopped; the Can* names let
        /// Caliburn.Micro enable the matching actions.
        /// </summary>
        public bool CanStartTrace => _canChannel != null && _trace is not {Running: true};
        /// <summary>
        /// False when there is no trace, so stopping is disabled until a trace exists and runs.
        /// </summary>
        public bool CanStopTrace => _trace is {Running: true};

        public void StartTrace()
        {
            // Needs a selected channel; with _canChannel null, reading ReceiveSignal throws. The
            // buffer holds 1000 * 1000 = 1,000,000 samples. The channel is passed as context, the
            // same object later given to GetTrace.
            _trace = _traceManager.CreateTrace<Sample<CanFrame>>(bufferSize: 1000 * 1000, context: _canChannel,
                _canChannel.ReceiveSignal, _canChannel.TransmitSignal);
            TraceStarted?.Invoke(this, _trace);
            // Both guards depend on _trace, so both must be re-raised for the start and stop
            // actions to switch state.
            NotifyOfPropertyChange("CanStartTrace");
            NotifyOfPropertyChange("CanStopTrace");
        }

        public void StopTrace()
        {
            if (_trace == null) return;
            _trace.Stop();
            TraceStopped?.Invoke(this, _trace);
            NotifyOfPropertyChange("CanStartTrace");
            NotifyOfPropertyChange("CanStopTrace");
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is RawCanDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Any item that is not a CAN channel clears the channel and trace, which makes
            // CanStartTrace false.
            if (item.ItemModel is CanChannel canChannel)
            {
                _canChannel = canChannel;
                _trace = _traceManager.GetTrace<Sample<CanFrame>>(_canChannel);
            }
            else
            {
                _canChannel = null;
                _trace = null;
            }

            // Refresh raises change notification for every property, including the derived Can*
            // guards.
            Refresh();
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            if (_canChannel == null)
                return Task.CompletedTask;

            // Deactivation sets _trace to null, so the channel's trace is fetched again when the
            // group becomes active.
            _trace = _traceManager.GetTrace<Sample<CanFrame>>(_canChannel);
            return Task.CompletedTask;
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Only a close disposes the trace. A plain deactivation just drops the reference,
            // leaving the trace for GetTrace to return later.
            if (close) _trace?.Dispose();
            _trace = null;

            return Task.CompletedTask;
        }
    }
}
