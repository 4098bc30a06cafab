using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using Autofac;
using JsonIoLinkMaster.StandIn;
using Newtonsoft.Json.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Plugins.IoLinkMasters.Zennetra;
using Zennetra.StandIn;
using Xunit;

namespace Ralrarex.Tests.Plugins
{
    /// <summary>
    /// The Zennetra master plugin as its Installer registers it: the master stand-in (JSON POST on
    /// 127.0.0.1) is found by DCP on the DCP stand-in adapter and has an IO-Link device on port 1.
    /// </summary>
    public class ZennetraTests
    {
        /// <summary>
        /// Path prefix of port 1 in the master's data tree; port 1 is the only port given an
        /// IO-Link device.
        /// </summary>
        private const string Port1 = "/iolinkmaster/port[1]";

        [Fact]
        public async Task The_master_is_found_and_read_and_its_port_serves_parameters_process_data_and_an_event()
        {
            using var master = new ZennetraMaster { Name = "Test master 7" };
            master.Set("/deviceinfo/vendor", "zennetra");
            master.Set("/deviceinfo/productcode", "TM8");
            master.Set("/deviceinfo/swrevision", "2.1.7");
            master.Set("/deviceinfo/serialnumber", "000423");
            // Eight mode entries are set, yet the API is expected to expose four ports. Port 1
            // gets mode 3 and device status 2, which the port reports as IoLink and Operate after
            // a cycle.
            for (var i = 1; i <= 8; i++)
                master.Set($"/iolinkmaster/port[{i}]/mode", i == 1 ? 3 : 0);
            master.Set(Port1 + "/iolinkdevice/status", 2);
            // Direct parameter page: 2 bytes of process data in and out.
            master.SetParameter(1, 0, 0, new byte[] { 0, 0x20, 0, 1, 0x11, 0x81, 0x81, 0x01, 0x36, 0, 0, 7, 0, 0, 0, 0 });
            master.Set(Port1 + "/iolinkdevice/pdin", "A1B2C3");
            master.Set(Port1 + "/iolinkdevice/iolinkevent", "04C03000000118");

            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer());
            var adapter = new DcpStandInAdapter(PhysicalAddress.Parse("02-00-00-00-01-01"));
            // Two DCP devices answer, and discovery is expected to return only the one on
            // 127.0.0.1.
            adapter.Devices.Add(new DcpStandInDevice { MacAddress = PhysicalAddress.Parse("02-00-00-00-01-10"), VendorId = 0x0136, DeviceId = 1, IpAddress = IPAddress.Loopback });
            adapter.Devices.Add(new DcpStandInDevice { MacAddress = PhysicalAddress.Parse("02-00-00-00-01-11"), VendorId = 0x0137, DeviceId = 1, IpAddress = IPAddress.Parse("127.0.0.2") });
            builder.RegisterInstance(new DcpHandler(adapter)).As<IDcpHandler>();
            var factory = builder.Build().Resolve<IEnumerable<IDeviceFactory>>().OfType<DeviceFactory>().Single();
            var parameters = (IpAddressAndPortConnectionParameters)Assert.Single(await factory.Discover());
            Assert.Equal("127.0.0.1", parameters.IpAddress);
            parameters.Port = master.Port;
            var connection = factory.CreateConnection(parameters);
            var api = (IIoLinkMasterApi)await connection.ConnectAsync();

            Assert.Equal(("zennetra TM8", "2.1.7", "000423", "Test master 7"),
                (api.MasterInfo.Name, api.MasterInfo.Version, api.MasterInfo.SerialNumber, api.MasterInfo.Identifier));
            Assert.Equal(4, api.PortApis.Count());
            var port = api.PortApis.First();
            var events = new List<Event>();
            ((ISupportEvents)port).EventsOccured += (_, e) => events.Add(e.Event);

            // The assertions below on mode, state, process data in and the event come after this
            // first cycle.
            api.CyclicTask();
            Assert.Equal((Mode.IoLink, OperationalState.Operate), (port.Mode, port.OperationalState));
            // pdin holds three bytes, A1 B2 C3, but the port returns only the first two.
            Assert.Equal(new byte[] { 0xA1, 0xB2 }, port.GetProcessDataIn().Data);
            var @event = Assert.Single(events);
            Assert.Equal((EventMode.Appears, EventType.Error, EventInstance.Process, 0x1801), (@event.Mode, @event.Type, @event.Instance, @event.Code));

            port.WriteParameter(0x40, 1, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, master.GetParameter(1, 0x40, 1));
            Assert.Equal(new byte[] { 1, 2, 3 }, port.ReadParameter(0x40, 1, 3));
            // Index 0x41 was never set on the master, so the read fails with the IO-Link error
            // code 0x8011.
            Assert.Equal(0x8011, Assert.Throws<IoLinkException>(() => port.ReadParameter(0x41, 0, 1)).ErrorCode);

            // The master stores process data out as hex text right away, so bytes 5 and 6 become
            // 0506. The port's own copy is checked only after the next cycle.
            port.SetProcessDataOut(new byte[] { 5, 6 });
            Assert.Equal("0506", (string)master.Get(Port1 + "/iolinkdevice/pdout"));
            api.CyclicTask();
            Assert.Equal(new byte[] { 5, 6 }, port.GetProcessDataOut().Data);

            await connection.DisconnectAsync();
        }

        [Fact]
        public async Task A_connect_that_failed_is_tried_again_on_the_next_connect()
        {
            using var master = new ZennetraMaster { Name = "Test master 7" };
            var connection = new DeviceConnection(new IpAddressAndPortConnectionParameters { IpAddress = "127.0.0.1", Port = master.Port });

            // The master does not give its info yet.
            await Assert.ThrowsAnyAsync<Exception>(() => connection.ConnectAsync());
            // Once the device info and the port modes exist, the same connection object connects
            // without being recreated.
            master.Set("/deviceinfo/vendor", "zennetra");
            master.Set("/deviceinfo/productcode", "TM8");
            master.Set("/deviceinfo/swrevision", "2.1.7");
            master.Set("/deviceinfo/serialnumber", "000423");
            for (var i = 1; i <= 8; i++)
                master.Set($"/iolinkmaster/port[{i}]/mode", 0);
            var api = (IIoLinkMasterApi)await connection.ConnectAsync();

            // Four ports again, from eight mode entries that are all 0 here.
            Assert.Equal(("Test master 7", 4), (api.MasterInfo?.Identifier, api.PortApis.Count()));
        }
    }
}
