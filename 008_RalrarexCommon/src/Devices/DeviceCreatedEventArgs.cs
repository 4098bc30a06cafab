using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Names the device the device manager has created.
    /// </summary>
    public class DeviceCreatedEventArgs : EventArgs
    {
        public DeviceCreatedEventArgs(IDevice device, IDeviceFactory deviceFactory = null)
        {
            Device = device;
            DeviceFactory = deviceFactory;
        }

        public IDevice Device { get; }

        /// <summary>
        /// The factory whose connection the device was made of, where it is known.
        /// </summary>
        public IDeviceFactory DeviceFactory { get; }
    }
}
