/*
 * Reconnects devices that are remembered in the connection history but are not among the devices
 * already found. For each factory, the code collects the history entries whose stored factory name
 * equals the factory's full type name. It drops the entries equal to a parameter already found for
 * that same factory and tries the rest. A remaining entry is passed to the device manager only if
 * it holds IP-address parameters, its factory is an Ethernet factory, and the factory's connection
 * check reports true. The returned count is the number of connections the device manager reported
 * as made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices
{
    public class HistoryConnectionHandler : IHistoryConnectionHandler
    {
        private readonly IDeviceManager _deviceManager;
        private readonly IConnectionHistoryService _historyStorageService;

        private static readonly ILogger Logger = Logger<HistoryConnectionHandler>.Create();

        public HistoryConnectionHandler(IDeviceManager deviceManager, IConnectionHistoryService historyStorageService)
        {
            _deviceManager = deviceManager;
            _historyStorageService = historyStorageService;
        }

        public async Task<int> CreateConnectionsForDeviceFactories(IList<IDeviceFactory> deviceFactories, List<Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices)
        {
            var connectedDevices = 0;

            foreach (var deviceFactory in deviceFactories)
            {
                // Factories are matched to history entries and found devices by full type name, so
                // two instances of one factory type share the same history set. A factory whose
                // type has no full name is skipped.
                var deviceFactoryFullName = deviceFactory.GetType().FullName;

                if (deviceFactoryFullName != null)
                {
                    // Per-factory counts are summed. For example, 2 reconnected for one factory
                    // and 1 for another returns 3.
                    connectedDevices += await CreateConnectionsForDeviceFactory(deviceFactory, deviceFactoryFullName, foundDevices);
                }
            }
            return connectedDevices;
        }

        /// <summary>
        /// Scans every history item and returns a new list, which is empty when nothing matches.
        /// Entries keep the order in which the history service enumerates them.
        /// </summary>
        public IList<IDeviceConnectionParameters> GetHistoryConnections(string deviceFactoryFullName)
        {
            IList<IDeviceConnectionParameters> result = new List<IDeviceConnectionParameters>();

            foreach (var historyStorageItem in _historyStorageService.ConnectionHistoryItems)
            {
                var item = historyStorageItem.Value;

                if (item.DeviceFactoryName == deviceFactoryFullName)
                {
                    result.Add(item.ConnectionParameters);
                }
            }

            return result;
        }

        private async Task<int> CreateConnectionsForDeviceFactory(IDeviceFactory deviceFactory, string deviceFactoryFullName, List<Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices)
        {
            var connectedDevicesCount = 0;

            // These are the parameters already found for this factory. Checking against them keeps
            // an already found device from being connected a second time.
            var connectedConnectionParameters = GetConnectedConnectionParameters(foundDevices, deviceFactoryFullName);

            var connections = GetHistoryConnections(deviceFactoryFullName);

            foreach (var connectionParameter in connections)
            {
                if (!IsDeviceConnected(connectionParameter, connectedConnectionParameters))
                {
                    if (await ConnectEthernetDevice(connectionParameter, deviceFactory))
                    {
                        connectedDevicesCount++;
                    }
                }
            }

            return connectedDevicesCount;
        }

        private IList<IDeviceConnectionParameters> GetConnectedConnectionParameters(List<Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices, string deviceFactoryFullName)
        {
            return foundDevices.FindAll(f => f.Item1.GetType().FullName == deviceFactoryFullName).Select(x => x.Item2).ToList();
        }

        /// <summary>
        /// A history entry counts as connected when any found parameter Equals it, so what counts
        /// as the same device depends on the parameter type's Equals.
        /// </summary>
        private bool IsDeviceConnected(IDeviceConnectionParameters connectionParameter, IList<IDeviceConnectionParameters> connectedConnectionParameters)
        {
            return connectedConnectionParameters.Find(c => c.Equals(connectionParameter)) != null;
        }

        private async Task<bool> ConnectEthernetDevice(IDeviceConnectionParameters connectionParameter, IDeviceFactory deviceFactory)
        {
            // Parameters that are not IP-address parameters, or a factory that is not an Ethernet
            // factory, fall through to false and are never reconnected here.
            var ipAddressConnectionParameters = connectionParameter as IpAddressConnectionParameters;

            if (ipAddressConnectionParameters != null)
            {
                var ethernetDeviceFactory = deviceFactory as IEthernetDeviceFactory;

                if (ethernetDeviceFactory != null)
                {
                    // Reachability is probed before any connection object is created. The `==
                    // true` test treats any result other than true as unavailable.
                    var isAvailable = await ethernetDeviceFactory.CheckConnection(ipAddressConnectionParameters);

                    if (isAvailable == true)
                    {
                        if (await CreateConnection(deviceFactory, ipAddressConnectionParameters))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The factory's CreateConnection and the device manager's ConnectDevice share one try
        /// block. An exception from either is logged and reported as false, so the calling loop
        /// moves on to the next history entry.
        /// </summary>
        private async Task<bool> CreateConnection(IDeviceFactory deviceFactory, IDeviceConnectionParameters connectionParameters)
        {
            var connectionCreated = false;

            try
            {
                IDeviceConnection deviceConnection = deviceFactory.CreateConnection(connectionParameters);
                connectionCreated = await _deviceManager.ConnectDevice(deviceConnection, deviceFactory);
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "Exception in CreateConnection");
            }
            return connectionCreated;
        }
    }
}
