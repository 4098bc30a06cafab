using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// LSS configuration of a CANopen device over the channel of an Ixxat adapter (the driver
    /// stand-in), the device on the other adapter of its bus: the device is selected by its LSS
    /// address, takes node id and bit timing, stores them, and its error answers end the exchange.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanOpenLssTests
    {
        [Fact]
        public async Task The_selected_device_takes_node_id_and_bit_timing_and_a_refused_node_id_ends_in_an_LssException()
        {
            using var container = StartTests.BuildContainer();
            var channels = await IxxatChannels.Connect(container);
            var slave = new LssSlave(channels[1]) { Address = new LssAddress(0x1A2, 7, 3, 0xC0FFEE) };
            var service = new CanOpenChannelLssService(channels[0]);

            await service.ConfigureAsync(new LssAddress(0x1A2, 7, 3, 0xC0FFEE), 42, BaudRate.BaudRate250);
            Assert.Equal((42, 3, true), (slave.NodeId, slave.BitTimingIndex, slave.Stored));

            slave.Stored = false;
            var e = await Assert.ThrowsAsync<LssException>(() => service.ConfigureAsync(new LssAddress(0x1A2, 7, 3, 0xC0FFEE), 200));
            Assert.Equal("Error during configure node ID protocol: Node ID out of range", e.InnerException!.Message);
            Assert.False(slave.Stored);
        }

        /// <summary>
        /// An LSS slave on a CAN channel (stand-in): answers on 2020 what a slave answers to the
        /// requests sent on 2021, and keeps what it was configured to.
        /// </summary>
        public class LssSlave
        {
            private readonly ICanChannel _channel;
            private readonly uint[] _selection = new uint[4];
            public LssAddress Address;
            public int NodeId = -1, BitTimingIndex = -1;
            public bool Stored;

            public LssSlave(ICanChannel channel)
            {
                _channel = channel;
                channel.Subscribe(sample => Answer(sample.Value.Data), new CanMessageIdFilter(2021));
            }

            private void Answer(byte[] request)
            {
                switch (request[0])
                {
                    case >= 0x40 and <= 0x43:
                        _selection[request[0] - 0x40] = (uint)VariableDataConverter.BytesToUInteger(request.Skip(1).Take(4).ToArray());
                        if (request[0] == 0x43 && _selection.SequenceEqual(new[] { Address.VendorId, Address.ProductCode, Address.RevisionNumber, Address.SerialNumber }))
                            Reply(0x44);
                        break;
                    case 0x11 when request[1] is 0 or > 127:
                        Reply(0x11, 1);
                        break;
                    case 0x11:
                        NodeId = request[1];
                        Reply(0x11, 0);
                        break;
                    case 0x13:
                        BitTimingIndex = request[2];
                        Reply(0x13, 0);
                        break;
                    case 0x17:
                        Stored = true;
                        Reply(0x17, 0);
                        break;
                }
            }

            private void Reply(params byte[] data)
            {
                _channel.Send(2020, data.Concat(new byte[8 - data.Length]).ToArray());
            }
        }
    }
}
