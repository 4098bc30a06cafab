/*
 * Describes this master type to the host, supplies default connection parameters, and finds
 * masters through the base class discovery, filtered by the vendor and device IDs. Each discovered
 * parameter set becomes a DeviceConnection through the base CreateConnection, which calls
 * GetDeviceConnection. Every connection shares this factory's API factory and credential service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class DeviceFactory : EthernetDeviceFactoryBase, IDeviceFactory, IDiscoverableDevice
    {
        private readonly IAuthenticationCredentialService _authenticationCredentialService;
        private readonly IJsonIoLinkApiFactory _jsonIoLinkApiFactory;

        public DeviceFactory(IDcpHandler dcpHandler, IJsonIoLinkApiFactory jsonIoLinkApiFactory,
            IAuthenticationCredentialService authenticationCredentialService)
            : base(dcpHandler)
        {
            this._jsonIoLinkApiFactory = jsonIoLinkApiFactory;
            this._authenticationCredentialService = authenticationCredentialService;

            this.Description = new DeviceDescription
            {
                Vendor = "Lorsavo",
                Type = "IO-Link Master",
                DisplayName = "CM50I IO-Link Master",
                LogoUri = null,
                Tags = new[] { DeviceTypeTag.IoLink }
            };
        }

        public override IDeviceConnectionParameters GetDefaultParameters()
        {
            // A new object is returned on each call, so a caller can edit it without changing
            // later defaults.
            return new IpAddressAndPortConnectionParameters
            {
                IpAddress = "192.168.1.100",
                Port = 80
            };
        }

        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            return await base.Discover(this, Constants.VendorId, Constants.DeviceId);
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            // Select is lazy: connections are created only when the result is enumerated, and they
            // are created again on each enumeration.
            return (await Discover()).Select(CreateConnection);
        }

        protected override IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // The factory passes itself so the connection can store it on the parameters.
            return new DeviceConnection(connectionParameters, this._jsonIoLinkApiFactory, this._authenticationCredentialService,
                this);
        }
    }
}
