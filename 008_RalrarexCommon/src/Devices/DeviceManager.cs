/*
 * Turns device connections into devices and keeps track of them. ConnectDevice picks the first
 * connected-device factory that accepts the connection and connects the new device, with retries.
 * It then records the device with its connection, applies a requested name, adds it to the
 * workstation and raises DeviceCreated and DevicesUpdatedEvent. Disconnect undoes these steps, and
 * GetConnectedDevice finds a device by equal connection parameters. The connection map is shared
 * state guarded by a lock; the private helpers pick connect, disconnect and connection state by
 * whether a device is IConnectable or an IIoLinkMaster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.Names;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The program's connected devices, under the local workstation: a connection becomes a device
    /// through the first factory that can create one for it, and the device is kept, with its
    /// connection, until it is disconnected.
    /// </summary>
    public class DeviceManager : IDeviceManager
    {
        private static readonly ILogger Logger = Logger<DeviceManager>.Create();

        private readonly IEnumerable<IConnectedDeviceFactory> _connectedDeviceFactories;
        private readonly INameService _nameService;
        /// <summary>
        /// Maps each connected device to the connection it was made from. Only devices that
        /// connected successfully enter it, and every read or write locks the dictionary itself.
        /// </summary>
        private readonly Dictionary<IDevice, IDeviceConnection> _connections = new Dictionary<IDevice, IDeviceConnection>();

        public DeviceManager(IEnumerable<IConnectedDeviceFactory> connectedDeviceFactories, INameService nameService)
        {
            _connectedDeviceFactories = connectedDeviceFactories;
            _nameService = nameService;
            Workstation = new LocalWorkstation(Environment.MachineName);
        }

        public event EventHandler<DeviceCreatedEventArgs> DeviceCreated;

        public event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;

        public event EventHandler DevicesUpdatedEvent;

        public LocalWorkstation Workstation { get; }

        public async Task<bool> ConnectDevice(IDeviceConnection connection, IDeviceFactory deviceFactory,
            string deviceName = default, int maxRetries = 0)
        {
            // Factory order decides: the first factory whose CanCreateFor accepts the connection
            // creates the device, and any later match is ignored.
            var connectedDeviceFactory = _connectedDeviceFactories.FirstOrDefault(f => f.CanCreateFor(connection));
            if (connectedDeviceFactory == null)
            {
                Logger.Warning($"No device is made for a connection of type {connection.GetType().Name}.");
                return false;
            }

            var device = connectedDeviceFactory.Create(connection);
            // maxRetries counts extra attempts: with 0 the device is tried once, with 2 up to
            // three times. A device that never connects is not stored, renamed or announced.
            for (var attempt = 0; !await TryConnect(device, connection); attempt++)
            {
                if (attempt >= maxRetries)
                {
                    return false;
                }
            }

            lock (_connections)
            {
                _connections[device] = connection;
            }

            // Renames only when a non-empty name is given and it differs from the name service's
            // current name for the device.
            if (!string.IsNullOrEmpty(deviceName) && deviceName != _nameService.GetName(device))
            {
                _nameService.Rename(device, deviceName);
            }

            Workstation.AddDevice(device);
            DeviceCreated?.Invoke(this, new DeviceCreatedEventArgs(device, deviceFactory));
            DevicesUpdatedEvent?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public async Task<bool> ReconnectDevice(IDevice device)
        {
            try
            {
                // Disconnects first only if the device is connected. The connection map and the
                // workstation stay unchanged, so the device stays registered even when
                // reconnecting fails.
                if (IsConnected(device))
                {
                    await DisconnectFromDevice(device);
                }

                await ConnectToDevice(device);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Reconnecting {device.Identity?.Name} failed.");
                return false;
            }

            DevicesUpdatedEvent?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public async Task Disconnect(IDevice device)
        {
            lock (_connections)
            {
                // Removing from the map decides whether anything else happens: a device not in the
                // map, or one already removed by an earlier call, returns here without raising
                // events.
                if (!_connections.Remove(device))
                {
                    return;
                }
            }

            try
            {
                // A failing disconnect is only logged; the device is still removed from the
                // workstation and DeviceRemoved is still raised.
                await DisconnectFromDevice(device);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Disconnecting {device.Identity?.Name} failed.");
            }

            Workstation.RemoveDevice(device);
            DeviceRemoved?.Invoke(this, new DeviceRemovedEventArgs(device));
            DevicesUpdatedEvent?.Invoke(this, EventArgs.Empty);
        }

        public IDevice GetConnectedDevice(IDeviceConnectionParameters connectionParameters)
        {
            if (connectionParameters == null)
            {
                return null;
            }

            lock (_connections)
            {
                // Matches by the parameters' own Equals; for example, two
                // ComPortAndBaudrateConnectionParameters with the same port and rate match. With
                // no match, FirstOrDefault gives a default pair, whose Key is null.
                return _connections.FirstOrDefault(c => connectionParameters.Equals(c.Value.ConnectionParameters)).Key;
            }
        }

        /// <summary>
        /// Disconnects every device; off the caller's thread, so that no awaited step waits for it.
        /// </summary>
        public void Dispose()
        {
            foreach (var device in Workstation.SubDevices)
            {
                Task.Run(() => Disconnect(device)).GetAwaiter().GetResult();
            }
        }

        private static async Task<bool> TryConnect(IDevice device, IDeviceConnection connection)
        {
            try
            {
                await ConnectToDevice(device);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Connecting to {connection.ConnectionParameters} failed.");
                return false;
            }
        }

        /// <summary>
        /// A device that is neither IConnectable nor IIoLinkMaster counts as not connected.
        /// IConnectable is checked first, so it takes precedence for a device that implements both.
        /// </summary>
        private static bool IsConnected(IDevice device) => device switch
        {
            IConnectable connectable => connectable.Connected,
            IIoLinkMaster master => master.Connected,
            _ => false
        };

        /// <summary>
        /// For any other device, connecting completes at once, so TryConnect reports success for
        /// it.
        /// </summary>
        private static Task ConnectToDevice(IDevice device) => device switch
        {
            IConnectable connectable => connectable.Connect(),
            IIoLinkMaster master => master.Connect(),
            _ => Task.CompletedTask
        };

        private static Task DisconnectFromDevice(IDevice device) => device switch
        {
            IConnectable connectable => connectable.Disconnect(),
            IIoLinkMaster master => master.Disconnect(),
            _ => Task.CompletedTask
        };
    }
}
