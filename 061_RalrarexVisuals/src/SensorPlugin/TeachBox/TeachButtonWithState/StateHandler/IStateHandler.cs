/*
 * A disposable boolean state that reports its changes through StateChanged.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public interface IStateHandler : IDisposable
    {
        event EventHandler<StateChangedEventArgs> StateChanged;

        bool State { get; }
    }
}
