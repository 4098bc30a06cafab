/*
 * Starts the Elnero IO-Link master plugin through an Autofac container built from its Installer
 * module and a shared ConfigurationService. It then checks discovery, connecting, parameter and
 * process data exchange, event reporting, port fallback and server shutdown against the masters
 * named by the environment variables. StartPlugin writes the server port into the configuration
 * before it builds the container and starts every IStartableComponent. Each test therefore picks a
 * free port first, and DiscoverWhenServerIsUp waits until the server accepts TCP connections
 * before the device factory is used. ConnectCom4 bundles that sequence for tests that need a
 * connected master, and DisposeAsync disposes any container a test left behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Plugins.IoLinkMasters.Elnero;
using Ralrarex.Tests.Common;
using Xunit;
using EventInstance = Ralrarex.Common.Devices.IoLink.EventInstance;

namespace Ralrarex.Tests.Elnero
{
    /// <summary>
    /// The plugin as the program joins it: its Installer's registrations, the coordinator started as
    /// an IStartableComponent on the port of its configuration, and the TMG server it starts from
    /// the plugin's folder over the DLL stand-in with the masters COM4 and COM5. The coordinator
    /// ends servers of its name, so these tests run one after another (one collection).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ElneroPluginTests : IAsyncLifetime
    {
        /// <summary>
        /// Process name looked up twice: to read the restarted server's command line, and to wait
        /// until no such process is left after the container is disposed.
        /// </summary>
        private const string ServerName = "Ralrarex.Plugin.IoLinkMasters.ElneroServer";

        // Direct parameter page 1: revision 1.1, 4 bytes in, 2 bytes out, vendor 888, device 70001.
        private static readonly byte[] DirectParameterPage = { 0, 0, 0, 1, 0x11, 0x83, 0x81, 0x03, 0x78, 0x01, 0x11, 0x71, 0, 0, 0, 0 };

        /// <summary>
        /// A new instance exists for each test, because xUnit creates the class once per test.
        /// StartPlugin puts the port into it, and the port test reads back the port the coordinator
        /// moved to.
        /// </summary>
        private readonly ConfigurationService _configuration = new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);
        /// <summary>
        /// Null until StartPlugin builds it, and set back to null by a test that disposes it
        /// itself, so DisposeAsync does not dispose it twice.
        /// </summary>
        private IContainer _container;
        private IDeviceFactory _factory;

        public ElneroPluginTests(AppDataFolder appData)
        {
            // These are process-wide variables set before any test starts the plugin; every test
            // instance sets the same values again, so the order of tests does not matter for them.
            Environment.SetEnvironmentVariable("TMGIOLUSBIF20_STUB_PORTS", "COM4,COM5");
            // The device on COM4 sends a single-shot notification of the application when it comes up.
            Environment.SetEnvironmentVariable("TMGIOLUSBIF20_STUB_EVENTS", "COM4:0:D1:8CA0");
        }

        public Task InitializeAsync() => Task.CompletedTask;

        /// <summary>
        /// When no container is left, the default ValueTask completes at once.
        /// </summary>
        public async Task DisposeAsync() => await (_container?.DisposeAsync() ?? default);

        private async Task StartPlugin(int port)
        {
            // The port must be in the configuration before the components start. The coordinator's
            // later port change is written to this same instance, where the port test reads it.
            _configuration.SetConfig(new ServerConfiguration { Port = port });
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer());
            // Registered as an instance so the module's components share this configuration object
            // instead of one the container creates.
            builder.RegisterInstance(_configuration).As<IConfigurationService>();
            _container = builder.Build();
            // Starts all startable components concurrently; WhenAll rethrows if any Start fails,
            // which fails the test.
            await Task.WhenAll(_container.Resolve<IEnumerable<IStartableComponent>>().Select(component => component.Start()));
            // Single throws if the module registers no device factory or more than one.
            _factory = _container.Resolve<IEnumerable<IDeviceFactory>>().Single();
        }

        private async Task<IEnumerable<string>> DiscoverWhenServerIsUp(int port)
        {
            // A started server need not be listening yet, so this polls a TCP connect every 100 ms
            // for up to 30 seconds.
            await WaitUntil(() => Accepts(port));
            // Each discovered parameter set is cast to UsbComPortParameters, so a parameter set of
            // another kind throws. The result is the COM port names in the order discovery returns
            // them.
            return (await ((IDiscoverableDevice)_factory).Discover()).Select(parameters => ((UsbComPortParameters)parameters).ComPort);
        }

        /// <summary>
        /// Connects COM4 and hands the device its direct parameter page, then runs one cycle.
        /// </summary>
        private async Task<(IDeviceConnection, IIoLinkMasterApi, PortApi)> ConnectCom4(EventHandler<EventOccuredEventArgs> events = null)
        {
            var port = FreePort();
            await StartPlugin(port);
            await DiscoverWhenServerIsUp(port);
            var connection = _factory.CreateConnection(new UsbComPortParameters { ComPort = "COM4" });
            // ConnectAsync returns null for a refused port (see the COM9 test), so a failed
            // connect shows up as a NullReferenceException on the next line.
            var api = (IIoLinkMasterApi)await connection.ConnectAsync();
            var portApi = (PortApi)api.PortApis.Single();
            // Subscribed before the first cycle so an event raised in that cycle reaches the
            // handler; adding a null handler changes nothing.
            portApi.EventsOccured += events;
            portApi.WriteParameter(0, 0, DirectParameterPage);
            // The cycle runs after the page is written, so the port state and device info the
            // tests read come from this cycle.
            api.CyclicTask();
            return (connection, api, portApi);
        }

        [Fact]
        public async Task FactoryListsTheMastersOfTheDll()
        {
            var port = FreePort();
            await StartPlugin(port);

            // Assert.Equal compares the sequences in order, so the masters must be listed as COM4
            // and then COM5.
            Assert.Equal(new[] { "COM4", "COM5" }, await DiscoverWhenServerIsUp(port));
        }

        [Fact]
        public async Task ConnectedMasterGivesItsInfoAndItsPortOperatesWithTheDevicesIdentity()
        {
            var (_, api, port) = await ConnectCom4();

            // The identifier must be a decimal string; int.Parse throws otherwise.
            Assert.True(int.Parse(api.MasterInfo.Identifier) > 0);
            Assert.Equal(ConnectionType.Usb, api.ConnectionInfo.ConnectionType);
            Assert.Equal((OperationalState.PortStateOperate, Mode.IoLink), (port.OperationalState, port.Mode));
            Assert.Equal((888, 70001, 2), (port.DeviceInfo.VendorId, port.DeviceInfo.DeviceId, port.DeviceInfo.PdoByteCount));
        }

        [Fact]
        public async Task WrittenParameterIsReadBackAndAnIndexNeverWrittenIsRefused()
        {
            var (_, _, port) = await ConnectCom4();

            port.WriteParameter(0x18, 1, new byte[] { 1, 2, 3 });

            Assert.Equal(new byte[] { 1, 2, 3 }, port.ReadParameter(0x18, 1, 3));
            // Index 0x19 was never written, so the read is refused with a communication exception
            // instead of returning bytes.
            Assert.Throws<IoLinkMasterCommunicationException>(() => port.ReadParameter(0x19, 0, 1));
        }

        [Fact]
        public async Task ProcessDataOutIsSetAndTheDevicesProcessDataInIsRead()
        {
            var (_, api, port) = await ConnectCom4();
            ProcessDataChangedEventArgs changed = null;
            port.ProcessDataChanged += (_, e) => changed = e;

            port.SetProcessDataOut(new byte[] { 9, 8, 7, 6 });
            // One cycle sends the output and reads the input back. The device answers with the
            // four bytes it was sent, so both the read input and the ProcessDataChanged argument
            // hold 9, 8, 7, 6. A missing event leaves changed null and fails on the last
            // assertion.
            api.CyclicTask();

            Assert.Equal(new byte[] { 9, 8, 7, 6 }, port.GetProcessDataIn().Data);
            Assert.True(port.GetProcessDataIn().IsValid);
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, changed.ProcessData.Data);
        }

        [Fact]
        public async Task EventOfTheDeviceIsReported()
        {
            var reported = new TaskCompletionSource<Event>();
            // TrySetResult, because the device may report the same event in more than one cycle.
            var (_, api, _) = await ConnectCom4((_, e) => reported.TrySetResult(e.Event));

            // The event can arrive in a later cycle, so a cycle runs every 100 ms until it is
            // reported or 30 seconds pass.
            await WaitUntil(() =>
            {
                api.CyclicTask();
                return reported.Task.IsCompleted;
            });

            var reportedEvent = await reported.Task;
            Assert.Equal((EventMode.SingleShot, EventType.Notification, EventInstance.Application, 0x8CA0),
                (reportedEvent.Mode, reportedEvent.Type, reportedEvent.Instance, reportedEvent.Code));
        }

        [Fact]
        public async Task ServerWhosePortIsTakenMovesToTheNextPort()
        {
            // Taken on both loopback addresses without port reuse, which gRPC would share.
            var port = FreePort(2);
            using var listener4 = new TcpListener(IPAddress.Loopback, port);
            listener4.Start();
            using var listener6 = new TcpListener(IPAddress.IPv6Loopback, port);
            listener6.Start();

            await StartPlugin(port);

            // Discovery succeeds only on port + 1, so the server moved to the next port.
            Assert.Equal(new[] { "COM4", "COM5" }, await DiscoverWhenServerIsUp(port + 1));
            Assert.Equal(port + 1, _configuration.GetConfig<ServerConfiguration>().Port);
            // The restarted server keeps the legacy app data folder flag (Linux: /proc lists its arguments).
            var arguments = Process.GetProcessesByName(ServerName).Select(p => System.IO.File.ReadAllText($"/proc/{p.Id}/cmdline").Split('\0', StringSplitOptions.RemoveEmptyEntries).Skip(1))
                .Single(a => a.First() == (port + 1).ToString());
            // The arguments are exactly the port and the legacy flag, in that order.
            Assert.Equal(new[] { (port + 1).ToString(), PathConfiguration.UseLegacyAppDataFolder.ToString() }, arguments);
        }

        [Fact]
        public async Task RefusedConnectIsNotHandedBackAsConnectedLater()
        {
            var port = FreePort();
            await StartPlugin(port);
            await DiscoverWhenServerIsUp(port);
            // COM9 is not among the masters the environment lists.
            var connection = _factory.CreateConnection(new UsbComPortParameters { ComPort = "COM9" });

            Assert.Null(await connection.ConnectAsync());
            // A second attempt must again give null rather than a connection kept from the first
            // attempt.
            Assert.Null(await connection.ConnectAsync());
        }

        [Fact]
        public async Task DisconnectedMasterIsReleasedAndCloseStopsTheServer()
        {
            var (connection, api, _) = await ConnectCom4();
            var masterId = int.Parse(api.MasterInfo.Identifier);

            await connection.DisconnectAsync();
            var again = (IIoLinkMasterApi)await connection.ConnectAsync();

            // A larger identifier shows the reconnect opened a new master instead of reusing the
            // released one.
            Assert.True(int.Parse(again.MasterInfo.Identifier) > masterId);
            await connection.DisconnectAsync();
            // The program's container disposes the coordinator when the program ends.
            await _container.DisposeAsync();
            _container = null;
            // Shutdown of the server process is not immediate, so this polls until no process of
            // the server's name is left.
            await WaitUntil(() => Process.GetProcessesByName(ServerName).Length == 0);
        }

        /// <summary>
        /// The condition is checked before the first delay, so a condition that already holds
        /// returns at once. Otherwise it fails through Assert after 30 seconds.
        /// </summary>
        private static async Task WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "Timed out.");
                await Task.Delay(100);
            }
        }

        private static bool Accepts(int port)
        {
            try
            {
                // The using statement closes the probe connection at once, so it occupies no
                // server resources.
                using var client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// The first of count free loopback ports in a row.
        /// </summary>
        private static int FreePort(int count = 1)
        {
            // Port 0 lets the OS choose the first port, and the loop then binds the next count − 1
            // ports. If one is taken, the SocketException is swallowed and all listeners are
            // stopped before retrying. For example, with count 2 and the OS giving 50000, port
            // 50001 is bound too; if 50001 is busy, the loop starts over.
            while (true)
            {
                var listeners = new List<TcpListener>();
                try
                {
                    var first = new TcpListener(IPAddress.Loopback, 0);
                    listeners.Add(first);
                    first.Start();
                    var port = ((IPEndPoint)first.LocalEndpoint).Port;
                    // With count 1 this loop does not run, and only the OS-chosen port is checked.
                    for (var next = port + 1; next < port + count; next++)
                    {
                        var listener = new TcpListener(IPAddress.Loopback, next);
                        listeners.Add(listener);
                        listener.Start();
                    }

                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // Runs on success as well, so every port is released again before its number
                    // is returned.
                    listeners.ForEach(listener => listener.Stop());
                }
            }
        }
    }
}
