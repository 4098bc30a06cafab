/*
 * Discovers devices and connects them through the device manager. It counts running operations so
 * that IsBusy stays true while any search or connect is in progress. A search gathers connection
 * parameters from every discoverable factory and connects each one that is not already connected.
 * When DCP has no capture device, it then lets the Ethernet history handler try the Ethernet
 * factories. A failure of one factory or one device is logged and does not stop the rest, and the
 * result lists only parameters connected during this call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Searches the devices of the discoverable factories (Ethernet ones from the connection history
    /// too, where no network adapter can search) and connects each one found that is not connected
    /// yet; connects a device of a factory by given parameters. Busy while either runs.
    /// </summary>
    public class DeviceSearchHandler : PropertyChangedBase, IDeviceSearchHandler
    {
        private static readonly ILogger Logger = Logger<DeviceSearchHandler>.Create();

        private readonly IDcpHandler _dcpHandler;
        private readonly IDeviceFactory[] _deviceFactories;
        private readonly IDeviceManager _deviceManager;
        private readonly IEthernetHistoryConnectionHandler _ethernetHistoryConnectionHandler;
        /// <summary>
        /// The number of operations now running. It changes only through SetBusy, so overlapping
        /// calls each add and remove one.
        /// </summary>
        private int _busyCount;

        public DeviceSearchHandler(IDeviceManager deviceManager, IEnumerable<IDeviceFactory> deviceFactories,
            IEthernetHistoryConnectionHandler ethernetHistoryConnectionHandler, IDcpHandler dcpHandler)
        {
            _deviceManager = deviceManager;
            _deviceFactories = deviceFactories.ToArray();
            _ethernetHistoryConnectionHandler = ethernetHistoryConnectionHandler;
            _dcpHandler = dcpHandler;
        }

        public bool IsBusy => _busyCount > 0;

        public Task<SearchAndConnectResult> SearchDevices(Func<IDeviceFactory, bool> filter = default)
        {
            // A null filter admits every factory; either way, only factories that IsAvailable
            // reports as available are searched.
            return WhileBusy(() => Search(_deviceFactories.Where(f => (filter == null || filter(f)) && f.IsAvailable()).ToList()));
        }

        public Task<SearchAndConnectResult> SearchDevices(IDeviceFactory deviceFactory)
        {
            // This overload searches the given factory without checking its availability.
            return WhileBusy(() => Search(new List<IDeviceFactory> { deviceFactory }));
        }

        /// <summary>
        /// Throws where the device cannot be connected.
        /// </summary>
        public Task ConnectDevice(IDeviceFactory deviceFactory, IDeviceConnectionParameters deviceConnectionParameters)
        {
            return WhileBusy(async () =>
            {
                if (!await _deviceManager.ConnectDevice(deviceFactory.CreateConnection(deviceConnectionParameters), deviceFactory))
                {
                    throw new InvalidOperationException($"The {deviceFactory.Description.DisplayName} at {deviceConnectionParameters} could not be connected.");
                }

                // The value only satisfies WhileBusy's result type.
                return true;
            });
        }

        private async Task<SearchAndConnectResult> Search(IList<IDeviceFactory> deviceFactories)
        {
            var found = new List<Tuple<IDeviceFactory, IDeviceConnectionParameters>>();
            foreach (var factory in deviceFactories)
            {
                // Factories that cannot discover are skipped here, but Ethernet ones among them
                // still reach the history step below.
                if (!(factory is IDiscoverableDevice discoverable))
                {
                    continue;
                }

                try
                {
                    found.AddRange((await discoverable.Discover()).Select(p => Tuple.Create(factory, p)));
                }
                catch (Exception e)
                {
                    Logger.Warning(e, $"Searching devices of {factory.Description.DisplayName} failed.");
                }
            }

            var connected = new List<IDeviceConnectionParameters>();
            foreach (var (factory, parameters) in found)
            {
                // Parameters equal to those of an already connected device are skipped, so a
                // repeated search does not connect the same device again.
                if (_deviceManager.GetConnectedDevice(parameters) != null)
                {
                    continue;
                }

                try
                {
                    if (await _deviceManager.ConnectDevice(factory.CreateConnection(parameters), factory))
                    {
                        connected.Add(parameters);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning(e, $"Connecting {parameters} of {factory.Description.DisplayName} failed.");
                }
            }

            var ethernetFactories = deviceFactories.Where(f => f is IEthernetDeviceFactory).ToList();
            // History connections are tried only when DCP has no capture device, and the handler
            // is given the discovered factory and parameter pairs.
            if (ethernetFactories.Any() && !_dcpHandler.HasCaptureDevices)
            {
                connected.AddRange((await _ethernetHistoryConnectionHandler.CreateConnectionsForDeviceFactories(ethernetFactories, found)).ConnectedDevicesParameters);
            }

            return new SearchAndConnectResult(connected);
        }

        private async Task<T> WhileBusy<T>(Func<Task<T>> action)
        {
            // The count is raised before the action starts and lowered in finally, so an exception
            // from the action still clears the busy state.
            SetBusy(1);
            try
            {
                return await action();
            }
            finally
            {
                SetBusy(-1);
            }
        }

        private void SetBusy(int change)
        {
            System.Threading.Interlocked.Add(ref _busyCount, change);
            // The notification is raised on every change, even when IsBusy itself keeps its value.
            NotifyOfPropertyChange(nameof(IsBusy));
        }
    }
}
