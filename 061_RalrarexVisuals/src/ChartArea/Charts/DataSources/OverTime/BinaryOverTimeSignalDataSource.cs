/*
 * Forwards each batch of state-signal samples as chart points at their acquisition times,
 * optionally inverting the values; Dispose detaches the event handler.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class BinaryOverTimeSignalDataSource : OverTimeDataSourceBase
{
    private readonly IStateSignal _stateSignal;

    public BinaryOverTimeSignalDataSource(IStateSignal stateSignal, bool invertSignal = false)
    {
        _stateSignal = stateSignal;

        InvertStateSignal = invertSignal;

        SamplingInterval = TimeSpan.FromMilliseconds(100);

        _stateSignal.Signaled += StateMdcIndependentSignal_Signaled;
    }

    public bool InvertStateSignal { get; set; }

    public override void Dispose()
    {
        _stateSignal.Signaled -= StateMdcIndependentSignal_Signaled;
    }

    private void StateMdcIndependentSignal_Signaled(object sender, StateSignaledEventArgs e)
    {
        // InvertStateSignal is read for each sample, so changing it affects later batches; when
        // inverting, 1 becomes 0 and every other value becomes 1, so 0 and 2 both plot as 1.
        RaiseDataAddedEvent(this, e.Samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, InvertStateSignal ? s.Value == 1 ? 0 : 1 : s.Value)));
    }
}
