/*
 * Holds the connected devices in a list guarded by a lock and raises SubDevicesChanged after each
 * add or remove, once the lock is released.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The computer the program runs on: the root of the device tree, holding the devices the
    /// device manager has connected.
    /// </summary>
    public class LocalWorkstation : IWorkstationDevice, ISubDevicesCanChange
    {
        private readonly List<IDevice> _devices = new List<IDevice>();

        public LocalWorkstation(string name)
        {
            Name = name;
            // The identity's second value is the name with a prefix, e.g. name "PC1" gives
            // "WORKSTATION_PC1".
            Identity = new Identity(name, "WORKSTATION_" + name);
        }

        public event EventHandler SubDevicesChanged;

        public string Name { get; }
        public IIdentity Identity { get; }

        public IEnumerable<IDevice> SubDevices
        {
            get
            {
                lock (_devices)
                {
                    // Hands out a copy, so callers can enumerate while other threads add or remove
                    // devices.
                    return _devices.ToArray();
                }
            }
        }

        public void AddDevice(IDevice device)
        {
            lock (_devices)
            {
                _devices.Add(device);
            }

            SubDevicesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveDevice(IDevice device)
        {
            lock (_devices)
            {
                _devices.Remove(device);
            }

            // Raised even when the device was not in the list, because the result of Remove is
            // ignored.
            SubDevicesChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
