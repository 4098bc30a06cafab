using System;
using System.ComponentModel;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// Follows a signal's active state (a PDO signal is active while it is mapped): fulfilled while
/// the signal is active, or while it is inactive, as the condition logic says.
/// </summary>
public class SignalActiveConditionHandler : IConditionHandler
{
    private readonly ISignal _signal;
    private readonly ConditionLogic _conditionLogic;

    public SignalActiveConditionHandler(ISignal signal, ConditionLogic conditionLogic)
    {
        _signal = signal;
        _conditionLogic = conditionLogic;
        _signal.IsActiveChanged += Signal_IsActiveChanged;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsConditionFulfilled => _signal.IsActive == (_conditionLogic == ConditionLogic.FulfilledWhenSignalIsActive);

    public void Dispose()
    {
        _signal.IsActiveChanged -= Signal_IsActiveChanged;
    }

    private void Signal_IsActiveChanged(object sender, EventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsConditionFulfilled)));
    }
}
