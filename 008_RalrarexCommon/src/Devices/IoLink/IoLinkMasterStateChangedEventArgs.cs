/*
 * Event data for an IO-Link master state transition, holding the state before and after it; both
 * are set once in the constructor.
 */
using System;

namespace Ralrarex.Common.Devices.IoLink
{
    public class IoLinkMasterStateChangedEventArgs : EventArgs
    {
        public IoLinkMasterStateChangedEventArgs(IoLinkMasterState oldState,IoLinkMasterState newState)
        {
            OldState = oldState;
            NewState = newState;
        }
        public IoLinkMasterState OldState { get;  }
        public IoLinkMasterState NewState { get; }
    }
}
