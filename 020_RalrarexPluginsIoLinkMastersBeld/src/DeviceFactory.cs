/*
 * Describes the master for device lists and builds connections to it. Discovery goes through the
 * base class's DCP lookup, filtered by the vendor and device IDs from Constants. Each discovered
 * or supplied parameter set becomes a DeviceConnection that shares this factory's API factory and
 * credential service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class DeviceFactory : EthernetDeviceFactoryBase, IDeviceFactory, IDiscoverableDevice
    {
        private readonly IAuthenticationCredentialService _authenticationCredentialService;
        private readonly IJsonIoLinkApiFactory _jsonIoLinkApiFactory;

        public DeviceFactory(IDcpHandler dcpHandler, IJsonIoLinkApiFactory jsonIoLinkApiFactory, IAuthenticationCredentialService authenticationCredentialService)
            : base(dcpHandler)
        {
            _jsonIoLinkApiFactory = jsonIoLinkApiFactory;
            _authenticationCredentialService = authenticationCredentialService;

            Description = new DeviceDescription
            {
                Vendor = "Belden",
                Type = "IO-Link Master",
                DisplayName = "Belden LionX IO-Link Master",
                LogoUri = null,
                Tags = new[] { DeviceTypeTag.IoLink }
            };
        }

        /// <summary>
        /// Returns a fixed IP address and port as the starting parameters.
        /// </summary>
        public override IDeviceConnectionParameters GetDefaultParameters()
        {
            return new IpAddressAndPortConnectionParameters
            {
                IpAddress = "192.168.1.251",
                Port = 80
            };
        }

        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            // Only devices reporting both Constants.VendorId and Constants.DeviceId are returned.
            return await base.Discover(this, Constants.VendorId, Constants.DeviceId);
        }

        /// <summary>
        /// Hides the base member with new. Because Select is deferred, each enumeration of the
        /// result calls CreateConnection again and yields new connection objects.
        /// </summary>
        public new async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            return (await Discover()).Select(CreateConnection);
        }

        protected override IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // Passes this factory along, so the connection stamps it onto its parameters.
            return new DeviceConnection(connectionParameters, _jsonIoLinkApiFactory, _authenticationCredentialService, this);
        }
    }
}
