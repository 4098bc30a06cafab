using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Device state before and after a change.
    /// </summary>
    public class DeviceStateChangedEventArgs : EventArgs
    {
        public DeviceStateChangedEventArgs(DeviceState oldState, DeviceState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public DeviceState OldState { get; }
        public DeviceState NewState { get; }
    }
}
