/*
 * Shared base for over-time sources. It holds the sampling interval, raises a change event only
 * when that interval really changes, and lets subclasses raise DataAdded with a sender of their
 * choice.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public abstract class OverTimeDataSourceBase : IOverTimeDataSource
{
    private TimeSpan _samplingInterval;

    public event EventHandler<SamplingIntervalChangedEventArgs> SamplingIntervalChanged;
    public event DataAddedHandler DataAdded;

    public TimeSpan SamplingInterval
    {
        get => _samplingInterval;
        protected set
        {
            // Setting the same value again raises nothing. Because the field starts at zero,
            // setting zero first is also silent.
            if (_samplingInterval == value)
            {
                return;
            }

            _samplingInterval = value;
            SamplingIntervalChanged?.Invoke(this, new SamplingIntervalChangedEventArgs(_samplingInterval));
        }
    }

    public abstract void Dispose();

    protected void RaiseDataAddedEvent(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data)
    {
        DataAdded?.Invoke(sender, data);
    }
}
