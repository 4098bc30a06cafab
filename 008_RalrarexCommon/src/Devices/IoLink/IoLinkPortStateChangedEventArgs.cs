/*
 * Event data for a port transition, holding the port state before and after it; both values are
 * set once at construction.
 */
using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Port state before and after a transition.
    /// </summary>
    public class IoLinkPortStateChangedEventArgs : EventArgs
    {
        public IoLinkPortStateChangedEventArgs(IoLinkPortState oldState, IoLinkPortState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public IoLinkPortState OldState { get; }
        public IoLinkPortState NewState { get; }
    }
}
