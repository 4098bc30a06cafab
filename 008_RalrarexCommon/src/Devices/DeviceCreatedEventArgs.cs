using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Names the device the device manager has created.
    /// </summary>
    public class DeviceCreatedEventArgs : EventArgs
    {
        public DeviceCreatedEventArgs(IDevice device)
        {
            Device = device;
        }

        public IDevice Device { get; }
    }
}
