/*
 * Adapts a generic Signal<T> into batched chart samples. The constructor subscribes through a 50
 * ms Rx buffer, and each non-empty batch is converted to OverTimeGraphData with its values turned
 * into doubles. DataAdded receives the whole batch in one call, and Dispose ends the subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime
{
    public class OverTimeGenericDataSource<T> : IOverTimeDataSource
    {
        private readonly Signal<T> _signal;
        private TimeSpan _samplingInterval = TimeSpan.FromMilliseconds(100.0);
        private IDisposable _subscription;

        public OverTimeGenericDataSource(ISignal signal)
        {
            // Throws InvalidCastException when the argument is null or is not a Signal<T> of
            // exactly this T.
            _signal = signal as Signal<T> ?? throw new InvalidCastException(nameof(signal));

            SubscribeSignal();
        }

        public event DataAddedHandler DataAdded;
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<SamplingIntervalChangedEventArgs> SamplingIntervalChanged;

        public TimeSpan SamplingInterval
        {
            get => _samplingInterval;
            private set
            {
                if (_samplingInterval == value) return;

                _samplingInterval = value;

                SamplingIntervalChanged?.Invoke(this, new SamplingIntervalChangedEventArgs(_samplingInterval));
            }
        }

        public void Dispose()
        {
            UnsubscribeSignal();
        }

        private void SubscribeSignal()
        {
            // The guard prevents a second buffered subscription.
            if (_subscription != null) return;

            _subscription = _signal.Buffer(TimeSpan.FromMilliseconds(50)).Subscribe(s => Signal_SamplesAdded(new List<ISample<T>>(s)));
        }

        private void UnsubscribeSignal()
        {
            _subscription?.Dispose();
            _subscription = null;
        }

        private void Signal_SamplesAdded(IList<ISample<T>> samples)
        {
            // Buffer emits a list at the end of every 50 ms window, even when no sample arrived,
            // so empty batches are dropped here.
            if (!samples.Any()) return;

            var graphData = samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, Convert.ToDouble(s.Value))).ToArray();

            DataAdded?.Invoke(this, graphData);
        }
    }
}
