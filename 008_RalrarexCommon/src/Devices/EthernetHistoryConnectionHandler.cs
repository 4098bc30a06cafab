/*
 * Connects, for each Ethernet factory given, the devices stored in the connection history under
 * that factory's full type name. A stored entry is skipped when the search already found equal
 * parameters, when the device manager already has a device for them, or when the device does not
 * answer a ping. Every other entry is connected through the device manager using a clone that
 * carries the factory. Entries that connect go into the returned result. A failure on one entry is
 * logged, and the loop goes on to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.ConnectionHistory;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Connects the Ethernet devices of the connection history that a search did not find (where no
    /// network adapter can search by DCP): each that answers a ping and is not connected yet.
    /// </summary>
    public class EthernetHistoryConnectionHandler : IEthernetHistoryConnectionHandler
    {
        private static readonly ILogger Logger = Logger<EthernetHistoryConnectionHandler>.Create();

        private readonly IConnectionHistoryService _connectionHistoryService;
        private readonly IDeviceManager _deviceManager;

        public EthernetHistoryConnectionHandler(IConnectionHistoryService connectionHistoryService, IDeviceManager deviceManager)
        {
            _connectionHistoryService = connectionHistoryService;
            _deviceManager = deviceManager;
        }

        public async Task<SearchAndConnectResult> CreateConnectionsForDeviceFactories(IList<IDeviceFactory> deviceFactories,
            List<Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices)
        {
            var connected = new List<IDeviceConnectionParameters>();
            // Only these factories are taken, since the ping check lives on the Ethernet base
            // class; others in the list are passed over.
            foreach (var factory in deviceFactories.OfType<EthernetDeviceFactoryBase>())
            {
                foreach (var parameters in GetHistoryConnections(factory.GetType().FullName).OfType<IpAddressConnectionParameters>())
                {
                    // The conditions short-circuit from left to right, so the ping, which can take
                    // up to a second, only runs for entries not found and not yet connected.
                    if (foundDevices.Any(f => Equals(f.Item2, parameters)) || _deviceManager.GetConnectedDevice(parameters) != null
                        || !await factory.CheckConnection(parameters))
                    {
                        continue;
                    }

                    try
                    {
                        // The factory is set on the object Clone returns, and that object is what
                        // gets connected and reported, not the entry the history holds.
                        var copy = (IpAddressConnectionParameters)parameters.Clone();
                        copy.DeviceFactory = factory;
                        if (await _deviceManager.ConnectDevice(factory.CreateConnection(copy), factory))
                        {
                            connected.Add(copy);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Warning(e, $"Connecting {parameters} from the history failed.");
                    }
                }
            }

            return new SearchAndConnectResult(connected);
        }

        /// <summary>
        /// Entries with no parameters are dropped. Distinct removes parameters that compare equal,
        /// so one device stored in several history items is tried once.
        /// </summary>
        public IList<IDeviceConnectionParameters> GetHistoryConnections(string deviceFactoryFullName)
        {
            return _connectionHistoryService.ConnectionHistoryItems.Values
                .Where(i => i.DeviceFactoryName == deviceFactoryFullName && i.ConnectionParameters != null)
                .Select(i => i.ConnectionParameters)
                .Distinct()
                .ToList();
        }
    }
}
