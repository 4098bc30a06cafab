using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using Autofac;
using Comtrol.StandIn;
using JsonIoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Plugins.IoLinkMasters.Comtrol;
using Xunit;

namespace Ralrarex.Tests.Plugins
{
    /// <summary>
    /// The Comtrol master plugin as its Installer registers it: the master stand-in on 127.0.0.1
    /// (Modbus TCP on a free port, the /support page on port 80) is found by DCP on the DCP stand-in
    /// adapter, beside a master of the Lorsavo 8-port factory, and has an IO-Link device on port 2.
    /// </summary>
    public class ComtrolTests
    {
        [Fact]
        public async Task The_master_is_found_and_read_from_its_support_page_and_its_port_serves_parameters_and_process_data()
        {
            using var master = new ComtrolMaster
            {
                ModelName = "IOLM 8-IP67", SerialNumber = "SN20731", HardwareVersion = "B.2", MacAddress = "00:C0:4E:3A:10:07"
            };
            // Direct parameter page: 2 bytes of process data in and out.
            master.SetParameter(2, 0, 0, new byte[] { 0, 0x20, 0, 1, 0x11, 0x81, 0x81, 0x01, 0x36, 0, 0, 7, 0, 0, 0, 0 });
            master.SetProcessDataIn(2, 1, true, new byte[] { 0xA1, 0xB2 });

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

            Assert.Equal(("IOLM 8-IP67", "B.2", "SN20731", "00:C0:4E:3A:10:07"),
                (api.MasterInfo.Name, api.MasterInfo.Version, api.MasterInfo.SerialNumber, api.MasterInfo.Identifier));
            var port = api.PortApis.Single(p => p.PortIndex == 2);
            api.CyclicTask();
            Assert.Equal(OperationalState.Operational, port.OperationalState);
            Assert.Equal(new byte[] { 0xA1, 0xB2 }, port.GetProcessDataIn().Data);
            Assert.Equal(OperationalState.Unknown, api.PortApis.Single(p => p.PortIndex == 1).OperationalState);

            port.WriteParameter(0x40, 1, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, master.GetParameter(2, 0x40, 1));
            Assert.Equal(new byte[] { 1, 2, 3 }, port.ReadParameter(0x40, 1, 3));
            Assert.Equal(0x8011, Assert.Throws<IoLinkException>(() => port.ReadParameter(0x41, 0, 1)).ErrorCode);

            port.SetProcessDataOut(new byte[] { 5, 6 });
            Assert.Equal(new byte[] { 5, 6 }, master.GetProcessDataOut(2).Take(2));
            Assert.Equal(new byte[] { 5, 6 }, port.GetProcessDataOut().Data);

            await connection.DisconnectAsync();
        }
    }
}
