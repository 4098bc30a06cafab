using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// The device factory used to create 8-port IO-Link masters.
    /// </summary>
    public class DeviceFactory : EthernetDeviceFactoryBase, IDiscoverableDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceFactory"/> class.
        /// </summary>
        /// <param name="dcpHandler">The DCP handler.</param>
        public DeviceFactory(IDcpHandler dcpHandler)
            : base(dcpHandler)
        {
            // Apart from this description and the discovery argument, this factory behaves like
            // ComtrolDeviceFactory.
            Description = new DeviceDescription
            {
                Vendor = "Lorsavo",
                Type = "IO-Link Master",
                DisplayName = "IO-Link Master (8-Port)",
                LogoUri = null,
                MasterType = "IOLINKMASTERTYPE_LORSAVO_ETHERNET8PORT",
                HelpId = "Comtrol.ConnectionDialog",
                Tags = new[]
                {
                    DeviceTypeTag.IoLink
                }
            };
        }

        /// <summary>
        /// Discovers devices.
        /// </summary>
        /// <returns>The collection of classes that describe available devices.</returns>
        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            // Same base discovery as ComtrolDeviceFactory, with a different numeric argument.
            return await Discover(this, 298, null);
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            // Lazy Select, so a connection is created on each enumeration.
            return (await Discover()).Select(CreateConnection);
        }

        /// <summary>
        /// Creates a <see cref="IDeviceConnectionParameters"/> with default parameters.
        /// </summary>
        /// <returns>Default parameters.</returns>
        public override IDeviceConnectionParameters GetDefaultParameters()
        {
            return new IpAddressAndPortConnectionParameters
            {
                IpAddress = "192.168.0.250",
                Port = 502
            };
        }

        protected override IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // Both factories create the same connection class.
            return new DeviceConnection(connectionParameters);
        }
    }
}
