namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// Raised by a sensor variable when the type of its state changed; carries the new state.
/// </summary>
public class VariableStateChangedEventArgs : EventArgs
{
    public VariableStateChangedEventArgs(IVariableState state)
    {
        State = state;
    }

    public IVariableState State { get; }
}
