/*
 * Variant of the signal source that passes each raw value through a supplied function before
 * applying the factor.
 */
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class NumericSignalOverTimeWithInterpreterDataSource : NumericSignalOverTimeDataSource
{
    private readonly Func<double, double> _interpreterFunc;

    public NumericSignalOverTimeWithInterpreterDataSource(INumericSignal signal, Func<double, double> interpreterFunc, double additionalFactor = 1) : base(signal, additionalFactor)
    {
        _interpreterFunc = interpreterFunc;
    }

    protected override void NumericSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        RaiseDataAddedEvent(
            this,
            e.Samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, _interpreterFunc(s.Value) * _additionalFactor)));
    }
}
