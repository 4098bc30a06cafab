using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Names the device the device manager has removed.
    /// </summary>
    public class DeviceRemovedEventArgs : EventArgs
    {
        public DeviceRemovedEventArgs(IDevice device)
        {
            Device = device;
        }

        public IDevice Device { get; }
    }
}
