/*
 * Subscribes to a typed signal on construction and emits every sample as a single-point chart
 * update, with its value converted to double; Dispose ends the subscription.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class GenericOverTimeDataSource<T> : OverTimeDataSourceBase where T : IConvertible
{
    private readonly ISignal<T> _signal;

    private IDisposable _subscription;

    public GenericOverTimeDataSource(ISignal<T> signal)
    {
        _signal = signal;

        SamplingInterval = TimeSpan.FromMilliseconds(100);

        SubscribeSignal();
    }

    public override void Dispose()
    {
        UnsubscribeSignal();
    }

    private void SubscribeSignal()
    {
        _subscription = _signal.Subscribe(Signal_SampleAdded);
    }

    private void UnsubscribeSignal()
    {
        // Nulling the handle after disposing it makes a repeated Dispose a no-op.
        _subscription?.Dispose();
        _subscription = null;
    }

    private void Signal_SampleAdded(ISample<T> sample)
    {
        RaiseDataAddedEvent(this, new List<OverTimeGraphData> { new(sample.AcquisitionTime, Convert.ToDouble(sample.Value)) });
    }
}
