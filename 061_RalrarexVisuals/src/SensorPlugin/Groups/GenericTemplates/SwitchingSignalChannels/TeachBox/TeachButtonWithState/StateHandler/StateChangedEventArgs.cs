/*
 * Event data carrying one boolean state value, fixed at construction and read through State.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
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
