/*
 * The Belden and CMxxx device factories are driven over the JSON integration against local
 * JsonIoLinkMasterStandIn instances. Each test builds a master through Master, which keeps the
 * master for disposal and puts a device on port 1. The test then sets the shared Credentials
 * object that every factory here reads, connects through Connect and picks a port with Port.
 * Changing the credentials between two connections to the same master shows which connection may
 * write. Discovery and IP setting run on the DCP adapter field and the devices added to it. The
 * second class resolves the Belden factory from the start's container instead and has no saved
 * credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using JsonIoLinkMaster.StandIn;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Protocols.Dcp;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;
using Belden = Ralrarex.Plugins.IoLinkMasters.Belden;
using CMxxx = Ralrarex.Plugins.IoLinkMasters.CMxxx;

namespace Ralrarex.Tests.IoLink
{
    /// <summary>
    /// The Belden (digest) and CMxxx (basic) master plugins over the JSON integration, connected
    /// through their device factories to the master stand-in on 127.0.0.1.
    /// </summary>
    public sealed class JsonIoLinkMasterTests : IDisposable
    {
        /// <summary>
        /// Master gives this vendor ID to masters meant for the Belden factory, and the CMxxx
        /// factory refuses a master that reports it.
        /// </summary>
        private const ushort BeldenVendorId = 362;
        /// <summary>
        /// The CMxxx factory accepts this vendor ID, and its refusal message quotes it as '350'.
        /// </summary>
        private const ushort CMxxxVendorId = 350;

        /// <summary>
        /// Every master built by Master lands here, so Dispose releases it even when an assertion
        /// fails midway.
        /// </summary>
        private readonly List<JsonIoLinkMasterStandIn> _masters = new();
        /// <summary>
        /// The devices added to this adapter's Devices list are what Discover and Search find in
        /// these tests.
        /// </summary>
        private readonly DcpStandInAdapter _adapter = new(PhysicalAddress.Parse("02-00-00-00-00-01"));
        /// <summary>
        /// One credentials object is shared by every factory of this class, so a Set before Connect
        /// decides what that connection uses.
        /// </summary>
        private readonly Credentials _credentials = new();

        /// <summary>
        /// Masters are disposed in the order they were built.
        /// </summary>
        public void Dispose() => _masters.ForEach(m => m.Dispose());

        [Fact]
        public async Task Belden_master_takes_writes_with_its_digest_credentials_and_refuses_wrong_ones()
        {
            var master = Master(AuthenticationSchemes.Digest, BeldenVendorId);
            // The serial number is set on the master and read back through MasterInfo after
            // connecting.
            master.SerialNumber = "LX-4711";

            _credentials.Set("admin", "secret");
            // This connection uses the Digest pair admin/secret that Master gave this master.
            var api = await Connect(Belden(), master);
            var port = Port(api, 1);
            port.WriteParameter(0x40, 0, [7]);

            Assert.Equal("LX-4711", api.MasterInfo.SerialNumber);
            Assert.Equal([7], master.Ports[1].Parameters[(0x40, 0)]);
            // CheckAuthentication tests a pair against the master without changing the stored
            // credentials, so the wrong pair only yields false.
            Assert.True(await ((IHaveUserAuthentication)api).AuthenticationBehavior.CheckAuthentication("admin", "secret"));
            Assert.False(await ((IHaveUserAuthentication)api).AuthenticationBehavior.CheckAuthentication("admin", "guess"));

            // Connecting with a wrong password still succeeds, and only the write is refused.
            _credentials.Set("admin", "guess");
            var refused = Port(await Connect(Belden(), master), 1);
            Assert.Throws<UnauthorizedAccessException>(() => refused.WriteParameter(0x40, 0, [8]));
            // The refused write leaves the earlier value 7 in the master's parameter store.
            Assert.Equal([7], master.Ports[1].Parameters[(0x40, 0)]);
        }

        [Fact]
        public async Task CMxxx_master_takes_writes_with_its_basic_credentials_and_refuses_wrong_ones()
        {
            var master = Master(AuthenticationSchemes.Basic, CMxxxVendorId);

            _credentials.Set("operator", "pw");
            // With the Basic pair operator/pw, which matches the master, the write of two bytes
            // goes through.
            Port(await Connect(CMxxx(), master), 1).WriteParameter(0x41, 0, [1, 2]);
            _credentials.Set("operator", "wrong");
            // A second connection to the same master, this time with the wrong password.
            var refused = Port(await Connect(CMxxx(), master), 1);

            Assert.Equal([1, 2], master.Ports[1].Parameters[(0x41, 0)]);
            Assert.Throws<UnauthorizedAccessException>(() => refused.WriteParameter(0x41, 0, [3]));
        }

        [Fact]
        public async Task A_master_of_another_vendor_is_not_connected()
        {
            var master = Master(AuthenticationSchemes.Basic, BeldenVendorId);

            // The master reports the Belden vendor ID 362 while the CMxxx factory expects 350, so
            // the connection attempt throws and names the expected ID.
            var e = await Assert.ThrowsAsync<Exception>(() => Connect(CMxxx(), master));

            Assert.Contains("'350'", e.Message);
        }

        [Fact]
        public async Task Device_parameters_are_written_and_read_by_index_and_subindex()
        {
            var master = Master(AuthenticationSchemes.Basic, CMxxxVendorId);
            _credentials.Set("operator", "pw");
            var port = Port(await Connect(CMxxx(), master), 1);

            // Index 0x50 holds separate values for sub-indices 2 and 3, and the second write does
            // not overwrite the first.
            port.WriteParameter(0x50, 2, [0x12, 0x34]);
            port.WriteParameter(0x50, 3, [0x56]);

            // The last argument of ReadParameter is the length in bytes, 2 and 1 here.
            Assert.Equal([0x12, 0x34], port.ReadParameter(0x50, 2, 2));
            Assert.Equal([0x56], port.ReadParameter(0x50, 3, 1));
            // Index 0x51 was never written, so the read fails with an IoLinkException that carries
            // the master's error code 0x8011.
            var e = Assert.Throws<IoLinkException>(() => port.ReadParameter(0x51, 0, 1));
            Assert.Equal(0x8011, e.ErrorCode);
        }

        [Fact]
        public async Task Process_data_in_is_cut_to_the_device_length_and_process_data_out_reaches_the_device()
        {
            var master = Master(AuthenticationSchemes.Digest, BeldenVendorId);
            // The master offers four input bytes while the device's parameter page from Master
            // declares two.
            master.Ports[1].ProcessDataIn = [0x0A, 0x0B, 0x0C, 0x0D];
            _credentials.Set("admin", "secret");
            var api = await Connect(Belden(), master);
            var port = Port(api, 1);
            var samples = new List<Ralrarex.Common.Devices.IoLink.ProcessData>();
            // The handler is attached before the first poll so that the first sample is caught.
            port.ProcessDataChanged += (s, e) => samples.Add(e.ProcessData);

            // The first poll, made before any output, delivers the input sample that ends up in
            // samples[0].
            api.CyclicTask();
            port.SetProcessDataOut([0x01, 0x02, 0x03]);
            // The test waits up to 30 seconds for all three bytes to reach the master before
            // polling again.
            Assert.True(SpinWait.SpinUntil(() => master.Ports[1].ProcessDataOut.Length == 3, TimeSpan.FromSeconds(30)));
            api.CyclicTask();

            Assert.Equal(OperationalState.Running, port.OperationalState);
            // GetProcessDataIn is cut to the two bytes the device declares, while the event
            // carried all four.
            Assert.Equal([0x0A, 0x0B], port.GetProcessDataIn().Data);
            Assert.Equal([0x0A, 0x0B, 0x0C, 0x0D], samples[0].Data);
            Assert.Equal([0x01, 0x02, 0x03], master.Ports[1].ProcessDataOut);
            // The master keeps the three bytes as written, but the port reports back only the
            // device's two.
            Assert.Equal([0x01, 0x02], port.GetProcessDataOut().Data);
        }

        [Fact]
        public async Task Process_data_out_that_the_master_cannot_take_raises_an_error()
        {
            var master = Master(AuthenticationSchemes.Basic, CMxxxVendorId);
            _credentials.Set("operator", "pw");
            var port = Port(await Connect(CMxxx(), master), 1);

            // With the master gone the write cannot be delivered, and the test leaves the
            // exception type open.
            master.Dispose();

            Assert.ThrowsAny<Exception>(() => port.SetProcessDataOut([0x01]));
        }

        [Fact]
        public async Task A_device_event_is_reported_once_with_its_mode_type_and_code()
        {
            var master = Master(AuthenticationSchemes.Digest, BeldenVendorId);
            _credentials.Set("admin", "secret");
            var api = await Connect(Belden(), master);
            var port = (JsonPortApi)Port(api, 1);
            var events = new List<Event>();
            port.EventsOccured += (s, e) => events.Add(e.Event);

            // The event is queued on port 1 with a timestamp text, a type, a mode and code 0x4210.
            master.Ports[1].AddEvent("2024-Mar-05T10:11:12Z", "WARNING", "APPEARS", 0x4210);
            api.CyclicTask();
            // The second poll must not report the same event again, and Assert.Single below fails
            // on a duplicate.
            api.CyclicTask();

            var reported = Assert.Single(events);
            Assert.Equal(EventMode.Appears, reported.Mode);
            Assert.Equal(EventType.Warning, reported.Type);
            Assert.Equal(0x4210, reported.Code);
        }

        [Fact]
        public async Task A_port_configuration_sets_the_port_mode_on_the_master()
        {
            var master = Master(AuthenticationSchemes.Basic, CMxxxVendorId);
            _credentials.Set("operator", "pw");
            // Port 2 has no device set up, because Master prepares only port 1.
            var port = (JsonPortApi)Port(await Connect(CMxxx(), master), 2);
            var changed = 0;
            port.PortModeChanged += (s, e) => changed++;

            // IoLinkDigitalInput with pin 2 as a digital input sets both the master's port mode
            // and its IQ configuration to DIGITAL_INPUT.
            await port.SetPortConfiguration(new PortConfiguration(PortModeConfiguration.IoLinkDigitalInput, Pin2Mode.DigitalInput));

            Assert.Equal("DIGITAL_INPUT", master.Ports[2].Mode);
            Assert.Equal("DIGITAL_INPUT", master.Ports[2].IqConfiguration);
            // The port maps the master's DIGITAL_INPUT to Mode.SioInput and raises PortModeChanged
            // exactly once.
            Assert.Equal(Mode.SioInput, port.Mode);
            Assert.Equal(1, changed);
            Assert.Equal(Pin2Mode.DigitalInput, port.GetPortConfiguration().Pin2Mode);
        }

        [Fact]
        public async Task Discovery_finds_the_masters_of_the_factory_from_their_identify_responses()
        {
            _adapter.Devices.Add(DcpDevice("02-00-00-00-00-10", CMxxxVendorId, 768, "127.0.0.1"));
            _adapter.Devices.Add(DcpDevice("02-00-00-00-00-11", CMxxxVendorId, 769, "127.0.0.2"));
            // Two devices carry the CMxxx vendor ID, with device IDs 768 and 769, and one carries
            // the Belden ID.
            _adapter.Devices.Add(DcpDevice("02-00-00-00-00-12", BeldenVendorId, 1024, "127.0.0.3"));
            var factory = CMxxx();

            var found = (await factory.Discover()).Cast<IpAddressAndPortConnectionParameters>().ToList();

            var parameters = Assert.Single(found);
            Assert.Equal("127.0.0.1", parameters.IpAddress);
            // Each result points back at the factory that found it.
            Assert.Same(factory, parameters.DeviceFactory);
        }

        [Fact]
        public async Task Set_ip_changes_the_settings_of_the_device_with_the_mac_address()
        {
            var device = DcpDevice("02-00-00-00-00-20", CMxxxVendorId, 768, "127.0.0.1");
            _adapter.Devices.Add(device);
            var handler = new DcpHandler(_adapter);
            // The search over the adapter answers with the single added device, giving its capture
            // device and MAC.
            var result = Assert.Single(await handler.Search());

            // The last three arguments are the new address, the mask and the gateway, and only
            // address and mask are checked.
            var set = handler.SetIpAddress(result.CaptureDevice, result.MacAddress, "127.0.0.5", "255.0.0.0", "127.0.0.1");
            // A MAC that no added device has makes SetIpAddress return false.
            var unknown = handler.SetIpAddress(_adapter, "02-00-00-00-00-99", "127.0.0.6", "255.0.0.0", "127.0.0.1");

            Assert.True(set);
            Assert.False(unknown);
            Assert.Equal(IPAddress.Parse("127.0.0.5"), device.IpAddress);
            Assert.Equal(IPAddress.Parse("255.0.0.0"), device.SubnetMask);
        }

        /// <summary>
        /// Digest masters take admin/secret and all others take operator/pw, which are the pairs
        /// the tests pass to _credentials.Set to be let in.
        /// </summary>
        private JsonIoLinkMasterStandIn Master(AuthenticationSchemes scheme, int vendorId)
        {
            var master = scheme == AuthenticationSchemes.Digest
                ? new JsonIoLinkMasterStandIn(scheme, "admin", "secret")
                : new JsonIoLinkMasterStandIn(scheme, "operator", "pw");
            master.VendorId = vendorId;
            // The master is registered for disposal before it is configured.
            _masters.Add(master);

            // A device on port 1: its direct parameter page tells 2 bytes of process data in and
            // out (length byte 0x81).
            var port = master.Ports[1];
            // Port 1 starts IO-Link on its own with a device present, which is what lets a port
            // reach OperationalState.Running.
            port.Mode = "IOLINK_AUTOSTART";
            port.DeviceConnected = true;
            port.Parameters[(0, 0)] = [0, 0x32, 0, 1, 0x11, 0x81, 0x81, 0x01, 0x5E, 0, 0, 0x2A, 0, 0, 0, 0];
            return master;
        }

        /// <summary>
        /// Builds the answer a device gives to a DCP identify request, and the subnet mask is
        /// always 255.0.0.0.
        /// </summary>
        private static DcpStandInDevice DcpDevice(string mac, ushort vendorId, ushort deviceId, string ipAddress)
        {
            return new DcpStandInDevice
            {
                MacAddress = PhysicalAddress.Parse(mac),
                VendorId = vendorId,
                DeviceId = deviceId,
                IpAddress = IPAddress.Parse(ipAddress),
                SubnetMask = IPAddress.Parse("255.0.0.0")
            };
        }

        /// <summary>
        /// Each call makes a new factory with a new DcpHandler over the shared adapter and the
        /// shared credentials.
        /// </summary>
        private Belden.DeviceFactory Belden() => new(new DcpHandler(_adapter), new JsonIoLinkApiFactory(), _credentials);

        private CMxxx.DeviceFactory CMxxx() => new(new DcpHandler(_adapter), new JsonIoLinkApiFactory(), _credentials);

        internal static async Task<IIoLinkMasterApi> Connect(IDeviceFactory factory, JsonIoLinkMasterStandIn master)
        {
            var connection = factory.CreateConnection(new IpAddressAndPortConnectionParameters { IpAddress = "127.0.0.1", Port = master.Port });
            return (IIoLinkMasterApi)await connection.ConnectAsync();
        }

        /// <summary>
        /// Single throws unless exactly one port has the index, so a missing port fails the test at
        /// once.
        /// </summary>
        internal static IPortApi Port(IIoLinkMasterApi api, int index) => api.PortApis.Single(p => p.PortIndex == index);

        /// <summary>
        /// The credentials the user saved for the masters. The program's store
        /// (<see cref="AuthenticationCredentialService"/>) encrypts a saved password with Windows
        /// data protection, which does not run here. Handed to the start's container, they stand in
        /// its place.
        /// </summary>
        internal sealed class Credentials : PluginInstaller, IAuthenticationCredentialService
        {
            /// <summary>
            /// Holds a pair of nulls until Set is called.
            /// </summary>
            private (string, string) _credentials;

            /// <summary>
            /// Registers this very object, so whatever the container resolves as
            /// IAuthenticationCredentialService is the object the test sets.
            /// </summary>
            protected override void Load(ContainerBuilder builder) => builder.RegisterInstance(this).As<IAuthenticationCredentialService>();

            public void Set(string username, string password) => _credentials = (username, password);

            /// <summary>
            /// Saving from the program overwrites the one pair, for every master alike.
            /// </summary>
            public void Save(IIoLinkMaster ioLinkMaster, string username, string password) => Set(username, password);

            /// <summary>
            /// The master name and serial number are ignored, and every master gets the last pair
            /// set.
            /// </summary>
            public (string username, string password) GetCredentials(string masterName, string serialNumber) => _credentials;

            /// <summary>
            /// Each call returns a new default configuration.
            /// </summary>
            public AuthenticationConfiguration LoadConfiguration(string masterName, string serialNumber) => new();
        }
    }

    /// <summary>
    /// A master connected through the program's start on a data folder that holds no credentials.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class JsonIoLinkMasterStartTests
    {
        [Fact]
        public async Task Belden_master_connects_with_no_saved_credentials_and_its_writes_are_refused()
        {
            // The master reports vendor ID 362, the Belden ID, so the Belden factory accepts it.
            using var master = new JsonIoLinkMasterStandIn(AuthenticationSchemes.Digest, "admin", "secret") { VendorId = 362, SerialNumber = "LX-1" };
            master.Ports[1].Mode = "IOLINK_AUTOSTART";
            master.Ports[1].DeviceConnected = true;
            using var container = StartTests.BuildContainer();
            // Single fails unless the start's container holds exactly one Belden factory among its
            // device factories.
            var factory = container.Resolve<IEnumerable<IDeviceFactory>>().OfType<Belden.DeviceFactory>().Single();

            var api = await JsonIoLinkMasterTests.Connect(factory, master);

            // Connecting and reading the master info work without credentials, and only the write
            // below is refused.
            Assert.Equal("LX-1", api.MasterInfo.SerialNumber);
            Assert.Throws<UnauthorizedAccessException>(() => JsonIoLinkMasterTests.Port(api, 1).WriteParameter(0x40, 0, [1]));
        }
    }
}
