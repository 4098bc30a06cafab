/*
 * Event data carrying the boolean state a handler reports after a change.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(bool state)
        {
            State = state;
        }

        public bool State { get; }
    }
}
