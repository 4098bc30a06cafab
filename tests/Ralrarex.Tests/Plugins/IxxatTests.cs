using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Plugins.Devices.Ixxat;
using Ralrarex.Tests.Common;
using Xunit;

namespace Ralrarex.Tests.Plugins
{
    /// <summary>
    /// The Ixxat plugin as its Installer registers it, over the VCI4 driver stand-in (vcinet.x64.dll
    /// beside the plugin), whose adapters are named by IXXAT_VCI4_STUB_ADAPTERS and share one bus.
    /// In the collection of the other tests on the stand-in's bus, so they take it one after another.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IxxatTests
    {
        private const string Adapters = "IXXAT_VCI4_STUB_ADAPTERS";

        [Fact]
        public async Task Adapters_are_found_and_connected_a_frame_goes_to_the_other_adapter_and_its_baud_rate_is_detected()
        {
            // From these three adapter names the test expects two Ixxat connections. The Lorsavo
            // factory in the same container finds one adapter of its own.
            Environment.SetEnvironmentVariable(Adapters, "USB-to-CAN V2 compact, USB-to-CAN V2 PlugIn, USB-to-CAN V2 compact");
            var factories = Factories();
            var ixxat = factories.OfType<IxxatDeviceFactory>().Single();
            Assert.True(ixxat.IsDriverInstalled());
            Assert.Equal(new[] { "USB-C CAN Adapter" }, (await factories.OfType<LorsavoDeviceFactory>().Single().Discover()).Select(p => p.ToString()));

            var connections = (await ixxat.DiscoverConnections()).ToList();
            Assert.Equal(2, connections.Count);
            var a = (ICanApi)await connections[0].ConnectAsync();
            var b = (ICanApi)await connections[1].ConnectAsync();
            var (channelA, channelB) = (a.ChannelApis.Single(), b.ChannelApis.Single());
            CanFrame received = null, sent = null;
            channelB.CanFrameReceived += (_, e) => received = e.CanFrame;
            channelA.CanFrameSent += (_, e) => sent = e.CanFrame;

            // The id 0x18FF0102 needs more than 11 bits, so the frame is sent with the extended-id
            // flag set, and the receiving side must report that flag back.
            channelA.Transmit(CanFrame.CreateTransmitDataFrame(0x18FF0102, 0, 3, new byte[] { 1, 2, 3 }, true));
            // Both APIs are cycled: B raises the frame it received and A raises the frame it sent,
            // each marked with its own direction.
            b.CyclicTask();
            a.CyclicTask();
            Assert.Equal((0x18FF0102u, true, Direction.Receive), (received.Id, received.ExtendedCanFrame, received.Direction));
            Assert.Equal(new byte[] { 1, 2, 3 }, received.Data);
            Assert.Equal((0x18FF0102u, true, Direction.Transmit), (sent.Id, sent.ExtendedCanFrame, sent.Direction));

            // The channels share one bus, so A detects the 500 rate that was set on B.
            channelB.CurrentBaudRate = BaudRate.BaudRate500;
            Assert.True(channelA.DetectBaudRate());
            Assert.Equal(BaudRate.BaudRate500, channelA.CurrentBaudRate);

            await connections[0].DisconnectAsync();
            await connections[1].DisconnectAsync();
        }

        [Fact]
        public async Task A_frame_nobody_acknowledges_sets_the_channel_to_error_and_an_unplugged_adapter_fails_its_cycle()
        {
            // With a single adapter, no other node is on the bus to acknowledge a frame.
            Environment.SetEnvironmentVariable(Adapters, "USB-to-CAN V2 compact");
            var connection = (await Factories().OfType<IxxatDeviceFactory>().Single().DiscoverConnections()).Single();
            var api = (ICanApi)await connection.ConnectAsync();
            var channel = api.ChannelApis.Single();
            var errors = new List<ErrorFrameType>();
            channel.CanFrameReceived += (_, e) => errors.Add(e.CanFrame.ErrorType);
            Assert.Equal(DeviceState.Online, channel.State);

            channel.Transmit(CanFrame.CreateTransmitDataFrame(0x100, 0, 1, new byte[] { 9 }, false));
            api.CyclicTask();
            Assert.Equal(new[] { ErrorFrameType.Acknowledgement }, errors);
            Assert.Equal(DeviceState.Error, channel.State);

            // Reset brings the channel back online without a new connection.
            channel.Reset();
            Assert.Equal(DeviceState.Online, channel.State);

            // An empty list stands for the adapter being unplugged. The change may not show on the
            // first cycle, so CyclicTask is retried for up to ten seconds, and SpinUntil returns
            // true at the first exception.
            Environment.SetEnvironmentVariable(Adapters, "");
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try
                {
                    api.CyclicTask();
                    return false;
                }
                catch (Exception)
                {
                    return true;
                }
            }, 10000));
            Assert.Equal(DeviceState.Error, channel.State);
            await connection.DisconnectAsync();
        }

        /// <summary>
        /// Builds a fresh container on each call. ToList enumerates the registered factories once,
        /// so the OfType lookups that follow work on the same instances.
        /// </summary>
        private static List<IDeviceFactory> Factories()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer());
            return builder.Build().Resolve<IEnumerable<IDeviceFactory>>().ToList();
        }
    }
}
