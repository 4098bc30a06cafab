/*
 * Shows the CANopen events of a device trace as a bindable list. When the current item becomes a
 * CANopen device, or a trace starts, it loads the trace history and subscribes to live events,
 * which arrive in 250 ms batches. Each batch is marshalled to the UI thread, where it is appended
 * and trimmed, and the last row is selected when auto-scroll is on. Attached groups supply scroll
 * and limit settings, the filter string and a slot for the trace exporter. A generation counter,
 * bumped on every unsubscribe, lets batches queued from an older subscription be dropped.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Tracing;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    public class CanOpenTraceDocViewModel : DocViewModelBase, IGroupAware<ITraceSettings<ICanOpenEvent>>, IGroupAware<ITraceFilterSettings>, IGroupAware<ITraceExportGroup>, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// Cap used when no user limit is enabled; trimming lets the list grow to twice this before
        /// a bulk cut.
        /// </summary>
        private const int MaxDisplayedMessages = 10000;
        private readonly ITraceManager _traceManager;
        /// <summary>
        /// Microsecond timestamp of the first frame of the first event; shown times are offsets
        /// from it. Null until an event is seen, and reset whenever the trace is reloaded.
        /// </summary>
        private ulong? _baseTimestamp;
        private CanOpenEventViewModel? _selectedItem;
        private ICanOpenDevice? _device;
        private IDisposable? _disposable;
        private string? _filterString;
        private int _messageCountLimit;
        private bool _messageCountLimitEnabled;
        private ITraceExportGroup? _traceExport;
        private bool _scrollToBottom;
        /// <summary>
        /// Incremented on each unsubscribe; a batch tagged with an older value is ignored on the UI
        /// thread. Accessed with Interlocked/Volatile because batches are produced off the UI
        /// thread.
        /// </summary>
        private int _traceGeneration;

        public BindableCollection<CanOpenEventViewModel> Messages { get; set; } = new BindableCollection<CanOpenEventViewModel>();
        public CanOpenEventViewModel SelectedItem
        {
            get => _selectedItem;
            set => Set(ref _selectedItem, value);
        }

        public string? FilterString
        {
            get => _filterString;
            set => Set(ref _filterString, value);
        }

        public CanOpenTraceDocViewModel(ITraceManager traceManager)
        {
            _traceManager = traceManager;
            DisplayName = "CANopen Trace";
        }

        public void Dispose()
        {
            _disposable?.Dispose();
        }

        public void Attach(ITraceExportGroup instance)
        {
            _traceExport = instance;
        }

        public void Detach(ITraceExportGroup instance)
        {
            _traceExport = null;
        }

        public void Attach(ITraceFilterSettings instance)
        {
            instance.PropertyChanged += FilterGroup_PropertyChanged;
        }

        public void Detach(ITraceFilterSettings instance)
        {
            instance.PropertyChanged -= FilterGroup_PropertyChanged;
        }

        /// <summary>
        /// Copies the current settings so the first batch already honours them before any
        /// PropertyChanged arrives.
        /// </summary>
        public void Attach(ITraceSettings<ICanOpenEvent> instance)
        {
            _scrollToBottom = instance.ScrollToBottom;
            _messageCountLimitEnabled = instance.LimitMessageCount;
            _messageCountLimit = instance.MessageCountLimit;
            instance.PropertyChanged += Instance_PropertyChanged;
            instance.TraceStarted += Instance_TraceStarted;
            instance.TraceStopped += Instance_TraceStopped;
        }

        public void Detach(ITraceSettings<ICanOpenEvent> instance)
        {
            instance.PropertyChanged -= Instance_PropertyChanged;
            instance.TraceStarted -= Instance_TraceStarted;
            instance.TraceStopped -= Instance_TraceStopped;
        }

        /// <summary>
        /// Only a CANopen device triggers a reload; for any other item, the current subscription
        /// and messages stay as they are.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer? item)
        {
            base.UpdateCurrentItem(item);
            _device = item?.ItemModel as ICanOpenDevice;
            if (_device != null)
            {
                // Unsubscribing before clearing bumps the generation, so batches still queued from
                // the previous device are discarded rather than added to the fresh list.
                UnsubscribeFromTrace();
                Messages.Clear();
                _baseTimestamp = null;
                SubscribeToDeviceTrace();
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is CanOpenDeviceTracePage;
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            UnsubscribeFromTrace();
        }

        /// <summary>
        /// Subscribes only if the trace manager already holds a trace for the device; otherwise the
        /// view waits for TraceStarted. The cast to CanOpenDevice is needed to read the configured
        /// baud rate for the exporter.
        /// </summary>
        private void SubscribeToDeviceTrace()
        {
            if (_traceManager.TraceExists(_device!))
            {
                var trace = _traceManager.GetTrace<ICanOpenEvent>(_device!);
                SubscribeOnTrace(trace);
                var baudRate = ((CanOpenDevice)_device!).Configuration.BaudRate;
                if (_traceExport != null)
                {
                    _traceExport.TraceExporter = new CanOpenTraceExporter(trace, baudRate);
                }
            }
        }

        private void UnsubscribeFromTrace()
        {
            _disposable?.Dispose();
            _disposable = null;
            Interlocked.Increment(ref _traceGeneration);
        }

        private void Instance_TraceStarted(object? sender, ITrace<ICanOpenEvent> e)
        {
            Messages.Clear();
            _baseTimestamp = null;
            SubscribeOnTrace(e);
            var baudRate = ((CanOpenDevice)_device!).Configuration.BaudRate;
            if (_traceExport != null)
            {
                _traceExport.TraceExporter = new CanOpenTraceExporter(e, baudRate);
            }
        }

        /// <summary>
        /// Stops live updates but keeps the displayed rows; the exporter is rebuilt from the
        /// stopped trace so an export covers it.
        /// </summary>
        private void Instance_TraceStopped(object? sender, ITrace<ICanOpenEvent> e)
        {
            UnsubscribeFromTrace();
            var baudRate = ((CanOpenDevice)_device!).Configuration.BaudRate;
            if (_traceExport != null)
            {
                _traceExport.TraceExporter = new CanOpenTraceExporter(e, baudRate);
            }
        }

        /// <summary>
        /// The base timestamp is taken from the full history before the limit trims it, so times
        /// stay relative to the trace start. For example, with 500 history events and a limit of
        /// 100, the last 100 are shown, offset from event 1.
        /// </summary>
        private void SubscribeOnTrace(ITrace<ICanOpenEvent> trace)
        {
            var (history, subscription) = trace.GetHistoryAndSubscribe(observable => observable.Buffer(TimeSpan.FromMilliseconds(250)).Subscribe(Timer_Elapsed));
            _disposable = subscription;
            _baseTimestamp = history.FirstOrDefault()?.CanFrames.FirstOrDefault()?.TimestampMicroseconds;
            if (_messageCountLimitEnabled)
            {
                history = history.TakeLast(_messageCountLimit).ToList();
            }

            Messages.AddRange(history.Select(@event => new CanOpenEventViewModel(@event, CalculateTimestamp(@event))));
        }

        /// <summary>
        /// Returns the absolute difference to avoid unsigned wrap-around: base 1,000,000 and frame
        /// 1,250,000 give 250,000, and a frame at 900,000 gives 100,000. With no base set, the base
        /// is 0 and the raw timestamp is shown. Events must carry at least one frame, or First()
        /// throws.
        /// </summary>
        private ulong CalculateTimestamp(ICanOpenEvent canOpenEvent)
        {
            var baseTimestamp = _baseTimestamp.GetValueOrDefault();
            var currentTimestamp = canOpenEvent.CanFrames.First()?.TimestampMicroseconds ?? 0;
            return baseTimestamp > currentTimestamp ? baseTimestamp - currentTimestamp : currentTimestamp - baseTimestamp;
        }

        /// <summary>
        /// Scroll and limit-value changes take effect at the next batch. Disabling the limit
        /// reloads the whole history, so previously trimmed events reappear.
        /// </summary>
        private void Instance_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (sender is ITraceSettings<ICanOpenEvent> traceSettings)
            {
                if (e.PropertyName == nameof(ITraceSettings<ICanOpenEvent>.ScrollToBottom))
                {
                    _scrollToBottom = traceSettings.ScrollToBottom;
                }

                if (e.PropertyName == nameof(ITraceSettings<ICanOpenEvent>.MessageCountLimit))
                {
                    _messageCountLimit = traceSettings.MessageCountLimit;
                }

                if (e.PropertyName == nameof(ITraceSettings<ICanOpenEvent>.LimitMessageCount))
                {
                    _messageCountLimitEnabled = traceSettings.LimitMessageCount;
                    if (!_messageCountLimitEnabled)
                    {
                        UnsubscribeFromTrace();
                        Messages.Clear();
                        // No explicit base reset is needed here: SubscribeOnTrace reassigns the
                        // base from the history, or to null if the history is empty.
                        SubscribeToDeviceTrace();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the buffer's thread every 250 ms, even for empty batches. The generation is
        /// captured before posting, so a callback queued before an unsubscribe returns without
        /// touching the list.
        /// </summary>
        private void Timer_Elapsed(IList<ICanOpenEvent> events)
        {
            var generation = Volatile.Read(ref _traceGeneration);
            Execute.OnUIThreadAsync(() =>
            {
                if (generation != Volatile.Read(ref _traceGeneration))
                {
                    return Task.CompletedTask;
                }

                if (events.Any())
                {
                    // Sets the base from the first live event only when the history was empty.
                    _baseTimestamp ??= events.FirstOrDefault()?.CanFrames.FirstOrDefault()?.TimestampMicroseconds;
                    // With the limit on, only the tail of the batch is added; for example, a batch
                    // of 300 with a limit of 100 adds 100.
                    var filteredEvents = _messageCountLimitEnabled ? events.TakeLast(_messageCountLimit) : events;
                    Messages.AddRange(filteredEvents.Select(@event => new CanOpenEventViewModel(@event, CalculateTimestamp(@event))));
                }

                // Trimming also runs for empty batches, so a lowered limit applies within about
                // 250 ms.
                ReduceMessageListSize(_messageCountLimitEnabled ? _messageCountLimit : MaxDisplayedMessages);
                if (_scrollToBottom && Messages.Any())
                {
                    SelectedItem = Messages.Last();
                }
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Uses hysteresis to avoid costly rebuilds on every batch. With maxSize 100, a count of
        /// 150 removes the oldest 50 in place, while a count of 250 rebuilds the list from the last
        /// 100.
        /// </summary>
        private void ReduceMessageListSize(int maxSize)
        {
            if (Messages.Count <= maxSize)
            {
                return;
            }

            // When the amount of messages grows above twice the maximum size, shrink back to the maximum size
            if (Messages.Count > maxSize * 2)
            {
                var lastMessages = Messages.TakeLast(maxSize).ToList();
                Messages.Clear();
                Messages.AddRange(lastMessages);
            }
            else
            {
                Messages.RemoveRange(Messages.Take(Messages.Count - maxSize).ToArray());
            }
        }

        /// <summary>
        /// Mirrors the filter group's string into FilterString, which raises change notification
        /// through Set.
        /// </summary>
        private void FilterGroup_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ITraceFilterSettings.FilterString))
            {
                FilterString = (sender as ITraceFilterSettings)?.FilterString;
            }
        }
    }
}
