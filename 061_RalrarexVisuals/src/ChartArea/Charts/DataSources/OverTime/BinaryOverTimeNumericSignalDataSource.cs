/*
 * Turns each batch of numeric samples raised by a signal into chart points stamped with their
 * acquisition times, with every value reduced to 0 or 1 by a caller-supplied predicate; Dispose
 * detaches the event handler.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class BinaryOverTimeNumericSignalDataSource : OverTimeDataSourceBase
{
    private readonly INumericSignal _stateSignal;
    private readonly Func<double, bool> _stateInterpretationFunc;

    public BinaryOverTimeNumericSignalDataSource(INumericSignal stateSignal, Func<double, bool> stateInterpretationFunc)
    {
        _stateSignal = stateSignal;
        _stateInterpretationFunc = stateInterpretationFunc;

        SamplingInterval = TimeSpan.FromMilliseconds(100);

        _stateSignal.Signaled += StateSignal_Signaled;
    }

    public override void Dispose()
    {
        _stateSignal.Signaled -= StateSignal_Signaled;
    }

    private void StateSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // A predicate result of true plots as 0 and false plots as 1, so with v => v > 5 a sample
        // of 7 gives 0 and a sample of 3 gives 1.
        RaiseDataAddedEvent(this, e.Samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, _stateInterpretationFunc.Invoke(s.Value) ? 0 : 1)));
    }
}
