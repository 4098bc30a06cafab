using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Sdl.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Sdl;
using Ralrarex.Plugins.Sensors.HOGxxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;
using HOGxxxConnection = Ralrarex.Plugins.Sensors.HOGxxx.Connection;

namespace Ralrarex.Tests.Connectivity
{
    /// <summary>
    /// SDL interfaces as the start makes them of the HOGxxx device factory's connections, on the SDL
    /// stand-in behind a pseudo-terminal: the encoder on its USB port is connected with its line, a
    /// device on a serial port given with a baud rate through the add-device group. The group's
    /// document (a topology diagram) is a WPF object: its choice of items is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class SdlInterfaceTests : IDisposable
    {
        /// <summary>
        /// The constructor writes this profile and Dispose deletes it, so every test starts from
        /// the one-parameter profile unless it overwrites the file before connecting.
        /// </summary>
        private static readonly string ProfilePath = Path.Combine(Directory.GetCurrentDirectory(), @"Plugins\Sensors\HOGxxx\HOG820Profile.sdl");
        private readonly SdlUartDevice _device = new(SdlInterface.DefaultNodeId);
        private readonly PseudoTerminal _port;
        private readonly IContainer _container = StartTests.BuildContainer();

        public SdlInterfaceTests()
        {
            // These identifier values come back in the identity the first test checks, most
            // significant byte first: { 0x03, 0x01 } becomes 0x301 and { 0, 0, 0, 7 } becomes 7.
            _device.Server.Identifiers[0x8278] = new byte[] { 0, 1 };
            _device.Server.Identifiers[0x8279] = new byte[] { 0x03, 0x01 };
            _device.Server.Identifiers[0x8275] = new byte[] { 0, 1 };
            _device.Server.Identifiers[0x8276] = new byte[] { 0, 0, 0, 7 };
            _device.Server.Identifiers[0x8284] = Encoding.ASCII.GetBytes("HOG-4711");
            _device.Server.Identifiers[0x8280] = Encoding.ASCII.GetBytes("HOG 820");
            _port = new PseudoTerminal(_device);
            // The plugin folder may be missing from the test output, and WriteAllText would fail
            // without it.
            Directory.CreateDirectory(Path.GetDirectoryName(ProfilePath)!);
            File.WriteAllText(ProfilePath, """<sdl_core><param name="SDL_DID_POWER_SUPPLY" did="0x0301" type="float32" /></sdl_core>""");
        }

        public void Dispose()
        {
            var deviceManager = _container.Resolve<IDeviceManager>();
            // Disconnect is waited on here because the device manager belongs to the container,
            // which is disposed next.
            deviceManager.Workstation.SubDevices.ToList().ForEach(device => deviceManager.Disconnect(device).Wait());
            _container.Dispose();
            _port.Dispose();
            File.Delete(ProfilePath);
        }

        private async Task<SdlInterface> Connect(IDeviceConnectionParameters parameters)
        {
            var factory = _container.Resolve<IEnumerable<IDeviceFactory>>().OfType<HOGxxxConnection.DeviceFactory>().Single();
            var deviceManager = _container.Resolve<IDeviceManager>();
            Assert.True(await deviceManager.ConnectDevice(factory.CreateConnection(parameters), factory));
            // Single also asserts that the connection added exactly one SDL interface to the
            // workstation.
            return deviceManager.Workstation.SubDevices.OfType<SdlInterface>().Single();
        }

        [Fact]
        public async Task The_encoder_on_its_usb_port_is_connected_with_its_identity_profile_and_model()
        {
            var sdlInterface = await Connect(new UsbComPortParameters { ComPort = _port.Name });

            // On a USB port the encoder is already present when ConnectDevice returns, so no
            // add-device step is needed.
            var encoder = Assert.IsAssignableFrom<ISdlSensor>(Assert.Single(sdlInterface.SubDevices));
            var identity = (SdlSensorIdentity)encoder.Identity;
            Assert.IsType<SdlCdcInterface>(sdlInterface);
            Assert.Equal((1, 1u, 0x301u, 1u, 7u, "HOG-4711", "HOG 820"),
                (identity.NodeId, identity.VendorId, identity.ProductId, identity.VariantId, identity.ProfileId, identity.SerialNumber, identity.ProductName));
            // Only the profile's param entry becomes a variable.
            Assert.Equal("SDL_DID_POWER_SUPPLY", Assert.Single(encoder.Variables).Id);
            Assert.True(_container.Resolve<IDeviceModelManager>().ExistsDeviceModelFor<HOGxxxDeviceModel820>(encoder));
        }

        /// <summary>
        /// The HOGxxx model's position and speed are monitoring values of its profile: they are the
        /// encoder's signals (the event log's bytes make none), and an update reads the device.
        /// </summary>
        [Fact]
        public async Task The_encoders_monitoring_values_are_its_signals_and_an_update_reads_the_device()
        {
            // This must be written before Connect, because the profile read at connection time
            // decides which signals the encoder gets.
            File.WriteAllText(ProfilePath, """
                <sdl_core>
                  <param name="SDL_DID_POWER_SUPPLY" did="0x0301" type="float32" />
                  <monitoring name="SDL_DID_PDI1_POSITION" did="0x0400" type="uint32" />
                  <monitoring name="SDL_DID_PDI2_RPM" did="0x0401" type="int16" />
                  <monitoring name="SDL_DID_EVENT_LOG" did="0x0310" type="byteArray" />
                </sdl_core>
                """);
            // Read as a big-endian int16, 0xFF38 is 65336 - 65536 = -200, the value the speed
            // signal has to report.
            _device.Server.Identifiers[0x0401] = new byte[] { 0xFF, 0x38 };
            var encoder = (ISdlSensor)Assert.Single((await Connect(new UsbComPortParameters { ComPort = _port.Name })).SubDevices);
            var speed = Assert.IsAssignableFrom<ISdlSignal>(encoder.GetSignals().Single(s => s.Id == "SDL_DID_PDI2_RPM"));
            var values = new List<int>();
            // The subscription is made before Update, so values holds exactly what that single
            // read pushed.
            using var _ = ((Signal<int>)speed).Subscribe(s => values.Add(s.Value));

            speed.Update();

            // The byteArray event log entry is not among the signals; only the two numeric
            // monitoring values are.
            Assert.Equal(new[] { "SDL_DID_PDI1_POSITION", "SDL_DID_PDI2_RPM" }, encoder.GetSignals().Select(s => s.Id));
            Assert.Equal(new[] { -200 }, values);
            Assert.True(speed.IsValid);
        }

        [Fact]
        public async Task The_add_device_group_connects_the_device_at_its_node_on_a_serial_line()
        {
            // Unlike the USB case, a serial line given with a baud rate connects with no
            // sub-devices.
            var sdlInterface = await Connect(new ComPortAndBaudrateConnectionParameters { ComPort = _port.Name, Baudrate = 38400 });
            var group = new SdlAddDeviceViewModel();
            var added = new TaskCompletionSource();
            // TrySetResult tolerates the event firing more than once.
            sdlInterface.SubDevicesChanged += (_, _) => added.TrySetResult();

            Assert.Empty(sdlInterface.SubDevices);
            group.UpdateCurrentItem(new Selected(sdlInterface));
            Assert.True(group.CanConnectDevice);
            group.ConnectDevice();
            // The group's ConnectDevice call is not awaited, so completion is seen through
            // SubDevicesChanged. WaitAsync throws if nothing arrives within ten seconds.
            await added.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal("HOG-4711", Assert.IsAssignableFrom<ISdlSensor>(Assert.Single(sdlInterface.SubDevices)).Identity.Name);
        }
    }
}
