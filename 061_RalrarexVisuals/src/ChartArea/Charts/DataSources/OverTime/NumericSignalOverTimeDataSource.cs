/*
 * Forwards every sample batch of one numeric signal to the chart, multiplying each value by a
 * fixed factor. The default factor of 1 leaves values unchanged. The sampling interval is fixed at
 * 100 ms, and subscription lasts from construction until Dispose.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class NumericSignalOverTimeDataSource : OverTimeDataSourceBase
{
    protected readonly double _additionalFactor;
    private readonly INumericSignal _numericSignal;

    public NumericSignalOverTimeDataSource(INumericSignal signal, double additionalFactor = 1)
    {
        _numericSignal = signal;
        _additionalFactor = additionalFactor;

        SamplingInterval = TimeSpan.FromMilliseconds(100);

        RegisterOnSignaledEventOf(_numericSignal);
    }

    public override void Dispose()
    {
        DeRegisterSignaledEventOf(_numericSignal);
    }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    protected virtual void NumericSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // Select is lazy, so the multiplication happens when the consumer enumerates the data, and
        // again on each further enumeration.
        RaiseDataAddedEvent(
            this,
            e.Samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, s.Value * _additionalFactor)));
    }

    private void RegisterOnSignaledEventOf(INumericSignal signal)
    {
        signal.Signaled += NumericSignal_Signaled;
    }

    private void DeRegisterSignaledEventOf(INumericSignal signal)
    {
        signal.Signaled -= NumericSignal_Signaled;
    }
}
