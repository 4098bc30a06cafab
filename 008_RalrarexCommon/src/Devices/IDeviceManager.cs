/*
 * Keeps the created devices in a workstation and connects a device through a connection and
 * factory, with an optional name and retry count. It can also reconnect or disconnect a device and
 * look up a connected device by its connection parameters. Creation, removal and update events
 * report changes to listeners.
 */
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    public interface IDeviceManager : IDisposable
    {
        event EventHandler<DeviceCreatedEventArgs>? DeviceCreated;

        event EventHandler<DeviceRemovedEventArgs>? DeviceRemoved;

        /// <summary>
        /// Gets the collection of created and connected devices.
        /// </summary>
        LocalWorkstation Workstation { get; }

        event EventHandler DevicesUpdatedEvent;

        Task<bool> ReconnectDevice(IDevice device);

        Task<bool> ConnectDevice(IDeviceConnection connection, IDeviceFactory deviceFactory,
            string? deviceName = default, 
            int maxRetries = 0);

        Task Disconnect(IDevice device);

        IDevice? GetConnectedDevice(IDeviceConnectionParameters? connectionParameters);
    }
}
