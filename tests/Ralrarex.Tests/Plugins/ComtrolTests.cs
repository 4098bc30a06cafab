using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using Autofac;
using Comtrol.StandIn;
using JsonIoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Plugins.IoLinkMasters.Comtrol;
using Xunit;

namespace Ralrarex.Tests.Plugins
{
    /// <summary>
    /// The Comtrol master plugin as its Installer registers it: the master stand-in on 127.0.0.1
    /// (Modbus TCP on a free port, the /support page on port 80) is found by DCP on the DCP stand-in
    /// adapter, beside a master of the Lorsavo 8-port factory. The master's register map is not in
    /// the code, so its ports serve no parameters or process data.
    /// </summary>
    public class ComtrolTests
    {
        [Fact]
        public async Task The_master_is_found_connected_and_read_from_its_support_page()
        {
            using var master = new ComtrolMaster
            {
                ModelName = "Test master IP67", SerialNumber = "SN20731", HardwareVersion = "B.2", MacAddress = "02:00:00:3A:10:07"
            };

            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer());
            var adapter = new DcpStandInAdapter(PhysicalAddress.Parse("02-00-00-00-02-01"));
            adapter.Devices.Add(new DcpStandInDevice { MacAddress = PhysicalAddress.Parse("02-00-00-00-02-10"), VendorId = 355, DeviceId = 1, IpAddress = IPAddress.Loopback });
            adapter.Devices.Add(new DcpStandInDevice { MacAddress = PhysicalAddress.Parse("02-00-00-00-02-11"), VendorId = 298, DeviceId = 1, IpAddress = IPAddress.Parse("127.0.0.2") });
            builder.RegisterInstance(new DcpHandler(adapter)).As<IDcpHandler>();
            var factory = builder.Build().Resolve<IEnumerable<IDeviceFactory>>().OfType<ComtrolDeviceFactory>().Single();
            var parameters = (IpAddressAndPortConnectionParameters)Assert.Single(await factory.Discover());
            Assert.Equal(("127.0.0.1", 502), (parameters.IpAddress, parameters.Port));
            parameters.Port = master.ModbusPort;
            var connection = factory.CreateConnection(parameters);
            var api = (IIoLinkMasterApi)await connection.ConnectAsync();

            Assert.Equal(("Test master IP67", "B.2", "SN20731", "02:00:00:3A:10:07"),
                (api.MasterInfo.Name, api.MasterInfo.Version, api.MasterInfo.SerialNumber, api.MasterInfo.Identifier));

            await connection.DisconnectAsync();
        }
    }
}
