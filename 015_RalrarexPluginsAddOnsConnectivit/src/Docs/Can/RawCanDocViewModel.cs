/*
 * Shows a live raw CAN trace for the selected CAN channel. When the current item is an
 * ICanChannel, it finds that channel's trace in the trace manager, loads its history into the
 * current display and subscribes to new samples. New samples are buffered in 250 ms batches on the
 * injected scheduler and appended on the UI thread. Trace settings from the settings group control
 * scrolling, the message count limit and whether a raw or J1939-coloured display is used. Their
 * start and stop events subscribe or unsubscribe. An attached export group receives a
 * CanRawTraceExporter for the active trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    public class RawCanDocViewModel : DocViewModelBase,
        IGroupAware<ITraceSettings<Sample<CanFrame>>>,
        IGroupAware<ITraceExportGroup>
    {
        /// <summary>
        /// Row cap used when the user-set message count limit is off.
        /// </summary>
        private const int MaxDisplayedMessages = 10000;

        private readonly IScheduler _scheduler;
        private readonly ITraceManager _traceManager;

        private ICanChannel _channel;
        /// <summary>
        /// Subscription to the current trace's buffered samples, null when not subscribed.
        /// SubscribeOnTrace replaces it without disposing the previous value.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Starts as the raw display; the J1939Coloring setting swaps it for a J1939 display.
        /// </summary>
        private ITraceDisplayViewModel _traceDisplayViewModel = new TraceRawDisplayViewModel();
        /// <summary>
        /// Copies of trace settings, taken in Attach and updated in Instance_PropertyChanged; the
        /// batch handler reads only these copies.
        /// </summary>
        private int _messageCountLimit;
        private bool _messageCountLimitEnabled;
        private bool _scrollToBottom;
        private CanMessageViewModel _selectedItem;
        private ITraceExportGroup _traceExport;

        public RawCanDocViewModel(ITraceManager traceManager, IScheduler scheduler)
        {
            _traceManager = traceManager;
            _scheduler = scheduler;
            DisplayName = "CAN Trace";
        }

        public ITraceDisplayViewModel TraceDisplayViewModel
        {
            get => _traceDisplayViewModel;
            set => Set(ref _traceDisplayViewModel, value);
        }

        public CanMessageViewModel SelectedItem
        {
            get => _selectedItem;
            set => Set(ref _selectedItem, value);
        }

        public void Attach(ITraceExportGroup instance)
        {
            _traceExport = instance;
        }

        public void Detach(ITraceExportGroup instance)
        {
            _traceExport = null;
        }

        /// <summary>
        /// Takes a snapshot of the settings and hooks their events; Detach must receive the same
        /// instance to remove these handlers.
        /// </summary>
        public void Attach(ITraceSettings<Sample<CanFrame>> instance)
        {
            _scrollToBottom = instance.ScrollToBottom;
            _messageCountLimitEnabled = instance.LimitMessageCount;
            _messageCountLimit = instance.MessageCountLimit;
            instance.PropertyChanged += Instance_PropertyChanged;
            instance.TraceStarted += Instance_TraceStarted;
            instance.TraceStopped += Instance_TraceStopped;
        }

        public void Detach(ITraceSettings<Sample<CanFrame>> instance)
        {
            instance.PropertyChanged -= Instance_PropertyChanged;
            instance.TraceStarted -= Instance_TraceStarted;
            instance.TraceStopped -= Instance_TraceStopped;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // A non-channel item sets _channel to null and leaves the display and subscription as
            // they were.
            _channel = item?.ItemModel as ICanChannel;
            if (_channel != null)
            {
                // The previous channel's subscription ends before the display is cleared and
                // refilled with the new channel's history.
                UnsubscribeFromTrace();
                TraceDisplayViewModel.Clear();
                SubscribeToChannelTrace();
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is CanRawPage;

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // The subscription is renewed only by a later UpdateCurrentItem, trace start or
            // settings change.
            UnsubscribeFromTrace();
        }

        private void SubscribeToChannelTrace()
        {
            // If the channel has no trace yet, nothing is subscribed and the exporter is left
            // unchanged; Instance_TraceStarted subscribes once tracing starts.
            if (_traceManager.TraceExists(_channel))
            {
                var trace = _traceManager.GetTrace<Sample<CanFrame>>(_channel);
                SubscribeOnTrace(trace);
                if (_traceExport != null)
                    _traceExport.TraceExporter = new CanRawTraceExporter(trace, _channel.CurrentBaudRate);
            }
        }

        private void Timer_Elapsed(IList<Sample<CanFrame>> samples)
        {
            // Buffer emits on the scheduler's thread, so display work is posted to the UI thread.
            // Rx Buffer also emits empty lists every 250 ms when idle, and these are skipped.
            Execute.OnUIThreadAsync(() =>
            {
                if (samples.None()) return Task.CompletedTask;

                // With the limit on, only the newest samples of the batch are kept: limit 100 and
                // a 250-sample batch add the last 100. Samples are sorted by acquisition time
                // before appending, and the display is then trimmed to the limit or to 10000 rows.
                IEnumerable<Sample<CanFrame>> newMessages = _messageCountLimitEnabled ? samples.TakeLast(_messageCountLimit) : samples;
                TraceDisplayViewModel.AddFrames(newMessages.OrderBy(s => s.AcquisitionTime).ToList());
                TraceDisplayViewModel.RemoveOldMessages(_messageCountLimitEnabled ? _messageCountLimit : MaxDisplayedMessages);

                if (_scrollToBottom)
                    TraceDisplayViewModel.ScrollToBottom();

                return Task.CompletedTask;
            });
        }

        private void Instance_TraceStarted(object sender, ITrace<Sample<CanFrame>> trace)
        {
            // A new trace replaces the display contents, and the exporter is pointed at it.
            TraceDisplayViewModel.Clear();
            SubscribeOnTrace(trace);
            if (_traceExport != null)
                _traceExport.TraceExporter = new CanRawTraceExporter(trace, _channel.CurrentBaudRate);
        }

        private void Instance_TraceStopped(object sender, ITrace<Sample<CanFrame>> trace)
        {
            // The exporter is rebuilt from the stopped trace so the finished recording remains
            // exportable.
            UnsubscribeFromTrace();
            if (_traceExport != null)
                _traceExport.TraceExporter = new CanRawTraceExporter(trace, _channel.CurrentBaudRate);
        }

        private void Instance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only events raised by a trace-settings object are handled; other senders are
            // ignored.
            var sourceMandatory = sender as ITraceSettings<Sample<CanFrame>>;
            if (sourceMandatory == null) return;

            if (e.PropertyName == nameof(ITraceSettings<Sample<CanFrame>>.ScrollToBottom))
                _scrollToBottom = sourceMandatory.ScrollToBottom;

            if (e.PropertyName == nameof(ITraceSettings<Sample<CanFrame>>.MessageCountLimit))
                _messageCountLimit = sourceMandatory.MessageCountLimit;

            if (e.PropertyName == nameof(ITraceSettings<Sample<CanFrame>>.LimitMessageCount))
            {
                _messageCountLimitEnabled = sourceMandatory.LimitMessageCount;
                // Turning the limit off reloads the full history, since rows beyond the old limit
                // were dropped. Turning it on only trims later batches.
                if (!_messageCountLimitEnabled)
                {
                    UnsubscribeFromTrace();
                    TraceDisplayViewModel.Clear();
                    SubscribeToChannelTrace();
                }
            }

            if (e.PropertyName == nameof(ITraceSettings<Sample<CanFrame>>.J1939Coloring))
            {
                // Both branches install a fresh, empty display and resubscribe so the new display
                // is filled with the trace history.
                if (sourceMandatory.J1939Coloring)
                {
                    TraceDisplayViewModel = new TraceJ1939DisplayViewModel();
                    UnsubscribeFromTrace();
                    SubscribeToChannelTrace();
                }
                else
                {
                    TraceDisplayViewModel = new TraceRawDisplayViewModel();
                    UnsubscribeFromTrace();
                    SubscribeToChannelTrace();
                }
            }
        }

        private void UnsubscribeFromTrace()
        {
            _disposable?.Dispose();
            _disposable = null;
        }

        /// <summary>
        /// GetHistoryAndSubscribe returns the samples recorded so far and a handle for later ones,
        /// which arrive as 250 ms lists on _scheduler. With the limit on, the history is cut to its
        /// newest _messageCountLimit entries.
        /// </summary>
        private void SubscribeOnTrace(ITrace<Sample<CanFrame>> trace)
        {
            (var history, _disposable) = trace.GetHistoryAndSubscribe(observable =>
                observable.Buffer(TimeSpan.FromMilliseconds(250), _scheduler)
                .Subscribe(Timer_Elapsed));

            if (_messageCountLimitEnabled)
            {
                history = history.TakeLast(_messageCountLimit).ToList();
            }

            // The base timestamp is read from the trace's first event each time the display asks,
            // falling back to 0 when the trace has none.
            TraceDisplayViewModel.BaseTimeStampProvider = () => trace.FirstEvent?.Value.TimestampMicroseconds ?? 0;
            TraceDisplayViewModel.AddFrames(history);
        }
    }
}
