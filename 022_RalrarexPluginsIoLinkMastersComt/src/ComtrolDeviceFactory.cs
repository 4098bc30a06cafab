/*
 * Describes a Comtrol IO-Link master device type and supplies its default IP-and-port connection
 * parameters. It discovers reachable masters through the discovery logic of the DCP-based base
 * class. Each discovered parameter set becomes a DeviceConnection that talks to the master over
 * Modbus TCP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// The device factory used to create IO-Link masters.
    /// </summary>
    public class ComtrolDeviceFactory : EthernetDeviceFactoryBase, IDeviceFactory, IDiscoverableDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComtrolDeviceFactory"/> class.
        /// </summary>
        /// <param name="dcpHandler">The DCP handler.</param>
        public ComtrolDeviceFactory(IDcpHandler dcpHandler)
            : base(dcpHandler)
        {
            // The description is built once, when the factory is constructed. The IoLink tag and
            // the help id are the only type and help hooks set here, and LogoUri is left null.
            Description = new DeviceDescription
            {
                Vendor = "Comtrol",
                Type = "IO-Link Master",
                DisplayName = "IO-Link Master",
                LogoUri = null,
                HelpId = "Comtrol.ConnectionDialog",
                Tags = new[]
                {
                    DeviceTypeTag.IoLink
                }
            };
        }

        /// <summary>
        /// Creates a <see cref="IDeviceConnectionParameters"/> with default parameters.
        /// </summary>
        /// <returns>Default parameters.</returns>
        public override IDeviceConnectionParameters GetDefaultParameters()
        {
            // Each call returns a new parameter object, so a caller can change it without
            // affecting later defaults.
            return new IpAddressAndPortConnectionParameters
            {
                IpAddress = "192.168.0.250",
                Port = 502
            };
        }

        /// <summary>
        /// Delegates to the base-class Discover with this factory, the fixed argument 355 and a
        /// null third argument; the base class decides what these mean.
        /// </summary>
        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            return await Discover(this, 355, null);
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            // Select is lazy, so CreateConnection runs for each discovered parameter set only when
            // the caller enumerates the result, and again on each re-enumeration.
            return (await Discover()).Select(CreateConnection);
        }

        protected override IDeviceConnection GetDeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // The DeviceConnection constructor throws ArgumentException for any parameter type
            // other than IpAddressAndPortConnectionParameters.
            return new DeviceConnection(connectionParameters);
        }
    }
}
