using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Operational state of a port before and after a change.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(OperationalState oldState, OperationalState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public OperationalState OldState { get; }
        public OperationalState NewState { get; }
    }
}
