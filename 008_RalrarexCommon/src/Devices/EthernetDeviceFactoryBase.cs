using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Base of the factories of devices reached over Ethernet. Discovery asks the DCP handler which
    /// devices answer on the local networks and keeps those of one vendor and device id.
    /// </summary>
    public abstract class EthernetDeviceFactoryBase : IEthernetDeviceFactory
    {
        private static readonly ILogger Logger = Logger<EthernetDeviceFactoryBase>.Create();

        /// <summary>
        /// Time in milliseconds a device has to answer the reachability check.
        /// </summary>
        private const int PingTimeout = 1000;

        private readonly IDcpHandler _dcpHandler;

        protected EthernetDeviceFactoryBase(IDcpHandler dcpHandler)
        {
            _dcpHandler = dcpHandler;
        }

        public DeviceDescription Description { get; protected set; }

        public abstract IDeviceConnectionParameters GetDefaultParameters();

        public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters)
        {
            return GetDeviceConnection(connectionParameters);
        }

        /// <summary>
        /// The device answers a ping within a second.
        /// </summary>
        public async Task<bool> CheckConnection(IpAddressConnectionParameters connectionParameters)
        {
            try
            {
                using var ping = new Ping();
                var reply = await ping.SendPingAsync(connectionParameters.IpAddress, PingTimeout);
                return reply.Status == IPStatus.Success;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Ping to {connectionParameters.IpAddress} failed.");
                return false;
            }
        }

        protected abstract IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters);

        /// <summary>
        /// Searches by DCP and gives, for each device of the vendor (and of the device id, where one
        /// is given), the factory's default parameters with the device's IP address.
        /// </summary>
        protected async Task<IEnumerable<IDeviceConnectionParameters>> Discover(IDeviceFactory factory, ushort vendorId, ushort? deviceId)
        {
            var results = await _dcpHandler.Search();

            return results
                .Where(r => r.VendorId == vendorId && (deviceId == null || r.DeviceId == deviceId))
                .Select(r =>
                {
                    var parameters = (IpAddressConnectionParameters)factory.GetDefaultParameters();
                    parameters.IpAddress = r.IpAddress.ToString();
                    parameters.DeviceFactory = factory;
                    return (IDeviceConnectionParameters)parameters;
                })
                .ToList();
        }
    }
}
