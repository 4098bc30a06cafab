using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Interface for devices that can be connected.
    /// </summary>
    public interface IConnectable : IDevice
    {
        /// <summary>
        /// Raised when State changes, which may differ from changes of Connected.
        /// </summary>
        event EventHandler<DeviceStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Connects this device asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task Connect();

        /// <summary>
        /// Disconnects this device asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task Disconnect();

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        bool Connected { get; }

        /// <summary>
        /// Gets the connection parameters.
        /// </summary>
        IDeviceConnectionParameters ConnectionParameters { get; }

        /// <summary>
        /// Gets the current state of the sensor.
        /// </summary>
        DeviceState State { get; }
    }
}
