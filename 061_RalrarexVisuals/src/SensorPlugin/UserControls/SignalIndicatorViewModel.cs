/*
 * Shows a state signal as an indicator: each Signaled event passes its value to SetStateValue, and
 * Dispose detaches the handler. No states are added here, so while States is empty every signal
 * leaves CurrentState null.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class SignalIndicatorViewModel : StateIndicatorViewModel
{
    private readonly StateSignal _signal;

    public SignalIndicatorViewModel(string indicatorText, StateSignal assignedSignal) : 
        base(indicatorText)
    {
        _signal = assignedSignal;
        if (_signal != null)
        {
            _signal.Signaled += StateSignal_OnSignaled;
        }
    }

    private void StateSignal_OnSignaled(object sender, StateSignaledEventArgs args)
    {
        SetStateValue(args.Value);
    }

    public override void Dispose()
    {
        if (_signal != null)
        {
            _signal.Signaled -= StateSignal_OnSignaled;
        }

        base.Dispose();
    }
}
