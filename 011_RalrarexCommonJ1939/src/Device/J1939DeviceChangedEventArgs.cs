/*
 * Packages a J1939 device change for event handlers: which CAN channel, which device, and whether
 * it was created or removed.
 */
using System;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Common.J1939.Device
{
    public class J1939DeviceChangedEventArgs : EventArgs
    {
        public enum J1939DeviceEvent
        {
            Created,
            Removed
        }

        /// <summary>
        /// All three values are fixed here, so handlers can't alter them and see only what the
        /// raiser passed.
        /// </summary>
        public J1939DeviceChangedEventArgs(ICanChannel canChannel, IJ1939Device device, J1939DeviceEvent @event)
        {
            this.CanChannel = canChannel;
            this.Device = device;
            this.Event = @event;
        }

        public ICanChannel CanChannel { get; }
        public IJ1939Device Device { get; }
        public J1939DeviceEvent Event { get; }
    }
}
