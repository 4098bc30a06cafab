using Ralrarex.Common.Communication.Progress;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Reconnects ethernet devices remembered from earlier sessions.
    /// </summary>
    public interface IEthernetHistoryConnectionHandler
    {
        /// <summary>
        /// Creates the connections for ethernet history database connections and connects the devices.
        /// </summary>
        /// <param name="deviceFactories">The device factories.</param>
        /// <param name="foundDevices">The found devices.</param>
        /// <returns>Information about the connected devices and retrieved exceptions.</returns>
        Task<SearchAndConnectResult> CreateConnectionsForDeviceFactories(IList<IDeviceFactory> deviceFactories,
            List<Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices);

        /// <summary>
        /// Gets the history connections for the given device factory item.
        /// </summary>
        /// <param name="deviceFactoryFullName">The full name of the device factory.</param>
        /// <returns>List of connection parameters from the ethernet devices that are stored in the history database.</returns>
        IList<IDeviceConnectionParameters> GetHistoryConnections(string deviceFactoryFullName);
    }
}
