using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Common.J1939.Device
{
    public class DeactivatedJ1939ChannelManager : IJ1939ChannelManager
    {
        /// <summary>
        /// Nothing in this class raises this event, so subscribers are never called.
        /// </summary>
        public event EventHandler<J1939DeviceChangedEventArgs> DevicesChanged;

        public bool IsOnline => false;

        public Task GoOnline(byte serviceToolAddress) => Task.CompletedTask;

        public Task GoOffline() => Task.CompletedTask;

        public void Dispose()
        {
        }

        public Task<bool> ConnectDevice(byte deviceAddress)
        {
            // A completed task with false, so callers see the connection as refused rather than
            // pending.
            return Task.FromResult<bool>(false);
        }

        public void DisconnectDevice(IJ1939Device device)
        {
        }

        public Task ConnectAllDevices()
        {
            return Task.CompletedTask;
        }

        public void CommandAddressToDevice(IJ1939Device j1939Device, byte address)
        {
        }

        public void StartAddressArbitration()
        {
        }

        public IEnumerable<IJ1939Device> GetDevices()
        {
            // An empty sequence rather than null, so callers can enumerate it without checks.
            return Enumerable.Empty<IJ1939Device>();
        }

        public void Initialize()
        {
        }
    }
}
