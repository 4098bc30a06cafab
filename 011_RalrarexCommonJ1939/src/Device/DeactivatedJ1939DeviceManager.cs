/*
 * A device manager for when J1939 is switched off: it finds no devices and hands out no-op channel
 * managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Common.J1939.Device
{
    public class DeactivatedJ1939DeviceManager : IJ1939DeviceManager, ICanDeviceManager
    {
        /// <summary>
        /// No code in this class raises this event.
        /// </summary>
        public event EventHandler<J1939DeviceChangedEventArgs> DevicesChanged;

        public IEnumerable<Ralrarex.Common.Devices.IDevice> GetDevicesByChannel(ICanChannel canChannel)
        {
            return Enumerable.Empty<Ralrarex.Common.Devices.IDevice>();
        }

        public IJ1939ChannelManager GetChannelManagerForChannel(ICanChannel channel)
        {
            // Each call builds a new instance; since the type holds no state, the separate
            // instances act the same.
            return new DeactivatedJ1939ChannelManager();
        }

        public IJ1939ChannelManager GetChannelManagerForDevice(IJ1939Device j1939Device)
        {
            return new DeactivatedJ1939ChannelManager();
        }

        public void DisconnectDevice(IJ1939Device device)
        {
        }
    }
}
