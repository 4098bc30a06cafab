/*
 * Describes this master family for discovery and turns discovered or default parameters into
 * DeviceConnection instances. The constructor fills a DeviceDescription once. Discover delegates
 * to the Ethernet base class with this factory, 310 and null. DiscoverConnections maps each
 * returned parameter set through the inherited CreateConnection, and GetDeviceConnection is the
 * override that produces the concrete connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class DeviceFactory : EthernetDeviceFactoryBase, IDiscoverableDevice
    {
        public DeviceFactory(IDcpHandler dcpHandler) : base(dcpHandler)
        {
            var description = new DeviceDescription();
            description.Vendor = "ZENNETRA";
            description.Type = "IO-Link Master";
            description.DisplayName = "AL13xx IO-Link Master";
            description.AdditionalInfo =
                "Ethernet IO-Link masters with the IoT /  MQTT JSON interface are supported.";
            description.LogoUri = null;
            description.Tags = new[]
            {
                DeviceTypeTag.IoLink
            };
            Description = description;
        }
        
        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            return await base.Discover(this, 310, null);
        }
        
        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            var parameters = await Discover();

            // Select is lazy, so a new set of connections is created each time the returned
            // sequence is enumerated, not once here.
            return parameters.Select(CreateConnection);
        }
        
        public override IDeviceConnectionParameters GetDefaultParameters()
        {
            // Default parameters use a fixed address and port 80, which DeviceConnection passes to
            // its HttpTransport.
            var defaultParameters = new IpAddressAndPortConnectionParameters();
            defaultParameters.IpAddress = "192.168.0.250";
            defaultParameters.Port = 80;
            return defaultParameters;
        }

        protected override IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            return new DeviceConnection(connectionParameters);
        }
    }
}
