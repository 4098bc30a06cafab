/*
 * The J1939 stack is exercised both end to end and piece by piece. Connect builds the start's
 * container and pairs two adapter channels. It then bridges the second channel to a J1939Node, so
 * that each data frame on that channel goes to the node and each frame the node sends goes out on
 * it. Finally it puts the tool online at the default service tool address and waits up to Timeout
 * for the manager to report the node's device. Dispose takes every channel manager offline before
 * disposing nodes, subscriptions and containers. Other tests drive single parts with no bus:
 * identifier layout, DM14 parsing, the transport layer over an in-memory Link, a signed variable
 * over an in-memory Accessor and firmware version parsing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.J1939.Protocol.DataLink;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Signals;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.J1939
{
    /// <summary>
    /// The J1939 stack of the start's container on the channel of an Ixxat adapter (the driver
    /// stand-in), with a stand-in node on the other adapter of its bus: device manager, channel
    /// manager, device factory with the DBC and SPN files of the node's firmware (beside the
    /// program under Assets, as the default path configuration has it).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed partial class J1939Tests : IDisposable
    {
        /// <summary>
        /// The nodes here claim this address unless given another, and Link builds incoming frames
        /// with it.
        /// </summary>
        private const byte NodeAddress = 0x80;
        /// <summary>
        /// Upper bound on each wait for an event from the node; WaitAsync throws a TimeoutException
        /// once it passes.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Every channel manager put online is kept here so that Dispose can take it offline.
        /// </summary>
        private readonly List<IJ1939ChannelManager> _channelManagers = new();
        /// <summary>
        /// Nodes are inserted at the front while containers and subscriptions are appended, so the
        /// nodes stop first and the containers go last.
        /// </summary>
        private readonly List<IDisposable> _disposables = new();

        public void Dispose()
        {
            foreach (var channelManager in _channelManagers)
            {
                // GoOffline is waited on synchronously, so each manager is offline before it is
                // disposed and before its container is disposed below.
                channelManager.GoOffline().Wait();
                channelManager.Dispose();
            }

            foreach (var disposable in _disposables)
                disposable.Dispose();
        }

        [Fact]
        public async Task A_node_that_claims_its_address_is_found_with_its_name_and_identity()
        {
            // Name packs these fields into the 64-bit NAME, and the node claims NodeAddress with
            // it.
            var node = new J1939Node(Name(identityNumber: 0x1ABCD, manufacturerCode: 0x2AB, function: 0x29, vehicleSystem: 0x12, industryGroup: 2), NodeAddress);
            // Five star-terminated fields, with no Lorsavo manufacturer among them.
            node.Pgns[0xFDC5] = Encoding.ASCII.GetBytes("PN-77*SN-1001*Front*ECU*Other*");

            // Connect returns only after the manager has created the device.
            var (_, _, device) = await Connect(node);

            var identity = (J1939DeviceIdentity)device.Identity;
            Assert.Equal(NodeAddress, device.Configuration.Address);
            Assert.Equal((0x1ABCD, 0x2AB, 0x29, 0x12, 2, true), (identity.DeviceName.IdentityNumber,
                identity.DeviceName.ManufacturerCode, identity.DeviceName.Function, identity.DeviceName.VehicleSystem,
                identity.DeviceName.IndustryGroup, identity.DeviceName.ArbitraryAddressCapable));
            // The identity's name is the identity number as decimal text, 109517 for 0x1ABCD.
            Assert.Equal(0x1ABCD.ToString(), identity.Name);
            // This node's identification string comes back whole and unparsed.
            Assert.Equal("PN-77*SN-1001*Front*ECU*Other*", identity.NonLorsavoEcuInfo);
        }

        [Fact]
        public async Task The_R600V_firmware_version_and_part_number_are_read_from_the_identification()
        {
            // The node serves the two identification strings set in R600V.
            var (_, _, device) = await Connect(R600V());

            var identity = (J1939DeviceIdentity)device.Identity;
            // The string BL_01_00*R600VMOF_01_02_0003* gives the bootloader and application
            // versions field by field.
            Assert.Equal(("R600VMOF_01_02_0003", "BL_01_00"), (identity.ApplicationFirmwareVersion, identity.BootloaderFirmwareVersion));
            Assert.Equal(("2212345", "A", "Lorsavo"), (identity.SerialNumber, identity.PartRevision, identity.Manufacturer));
            // No part number in the identification: the firmware type names the product.
            Assert.Equal("R600V.DAE0-11188367", identity.PartNumber);
            // The compatibility ID joins the firmware type with major and minor, 01_02 written as
            // 1.2, and the part number.
            Assert.Equal("MOF_1.2 R600V.DAE0-11188367", device.CompatibilityId);
        }

        [Fact]
        public async Task A_broadcast_pgn_is_decoded_into_its_signals_by_the_dbc_file_scaled_by_factor_and_offset()
        {
            var node = R600V();
            // Distance 12345 * 0.1, temperature -60 * 0.5 + 10, status 2.
            node.Pgns[0xFF10] = new byte[] { 0x39, 0x30, 0xC4, 0x02, 0xFF, 0xFF, 0xFF, 0xFF };
            // The bytes above are little-endian: 0x39, 0x30 make 0x3039 = 12345, and 0xC4 as a
            // signed byte is -60, so -60 × 0.5 + 10 gives -20.
            node.CyclicPgns.Add(0xFF10);
            node.CycleMs = 200;
            var (_, _, device) = await Connect(node);

            // The DBC file yields exactly these three signal IDs, in this order.
            Assert.Equal(new[] { "Distance", "Temperature", "Status" }, device.GetSignals().Select(s => s.Id));
            // Each NextValue subscribes before any sample is awaited, so the first sample after
            // subscribing completes it.
            var distance = NextValue<float>(device, "Distance");
            var temperature = NextValue<float>(device, "Temperature");
            var status = NextValue<ulong>(device, "Status");
            // A precision of 3 absorbs the float rounding of 12345 × 0.1.
            Assert.Equal(1234.5f, await distance.WaitAsync(Timeout), 3);
            Assert.Equal(-20f, await temperature.WaitAsync(Timeout));
            Assert.Equal(2UL, await status.WaitAsync(Timeout));
        }

        [Fact]
        public async Task Memory_is_read_and_written_with_DM14_and_DM15_and_an_unknown_address_fails()
        {
            var node = R600V();
            // The node keeps its memory by address, and 0x34, 0x12 read little-endian give 0x1234.
            node.Memory[517100] = new byte[] { 0x34, 0x12 };
            var (_, _, device) = await Connect(node);
            // As the asserts below show, Setpoint reads and writes node memory at address 517100.
            var setpoint = device.GetVariable<IUIntegerSensorVariable>("Setpoint");

            setpoint.ReadFromDevice();
            Assert.Equal(0x1234UL, setpoint.Value);

            setpoint.Value = 0x5678;
            setpoint.WriteToDevice();
            // The value 0x5678 is written back little-endian as 0x78, 0x56.
            Assert.Equal(new byte[] { 0x78, 0x56 }, node.Memory[517100]);

            // With the address gone the node has nothing to answer, and the read ends in the Error
            // state instead of throwing.
            node.Memory.TryRemove(517100, out _);
            setpoint.ReadFromDevice();
            Assert.Equal(VariableState.Error, setpoint.State.Type);
        }

        [Fact]
        public async Task A_multi_packet_message_goes_both_ways()
        {
            var node = R600V();
            var (_, _, device) = await Connect(node);
            var code = device.GetVariable<IUIntegerSensorVariable>("Access Code");

            // Eight bytes with their length do not fit one frame: the DM16 data goes in packets.
            code.Value = 0x1122334455667788;
            code.WriteToDevice();
            // BitConverter gives the host's byte order, and the test expects that same order in
            // the node's memory at 517101.
            Assert.Equal(BitConverter.GetBytes(0x1122334455667788UL), node.Memory[517101]);

            // The node's memory is replaced directly and then read back through the same
            // multi-packet path.
            node.Memory[517101] = BitConverter.GetBytes(0x0102030405060708UL);
            code.ReadFromDevice();
            Assert.Equal(0x0102030405060708UL, code.Value);
        }

        [Fact]
        public async Task Active_diagnostics_arrive_with_DM1()
        {
            var node = R600V();
            node.CycleMs = 200;
            var (_, _, device) = await Connect(node);
            // RunContinuationsAsynchronously keeps the await below from continuing on the thread
            // that raises DtcReceived.
            var received = new TaskCompletionSource<DM01Message>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.DtcReceived += (_, e) => received.TrySetResult(e.Dm01Message);

            // The entry is SPN 516101, FMI 3 and occurrence count 2, as the assertion below reads
            // them.
            node.ActiveDtcs.Enqueue((516101, 3, 2));

            var dtc = await received.Task.WaitAsync(Timeout);
            // The source address is that of the node that sent DM1.
            Assert.Equal((516101u, (byte)3, (byte)2, (byte?)NodeAddress), (dtc.Spn, dtc.Fmi, dtc.Count, dtc.SourceAddress));
        }

        [Fact]
        public async Task A_node_that_goes_silent_is_removed()
        {
            var node = R600V();
            var (manager, channel, device) = await Connect(node);
            var removed = new TaskCompletionSource<IJ1939Device>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The handler is attached before the node stops, so the removal cannot be missed.
            manager.DevicesChanged += (_, e) =>
            {
                if (e.Event == J1939DeviceChangedEventArgs.J1939DeviceEvent.Removed)
                    removed.TrySetResult(e.Device);
            };

            // The node stops sending, and the manager has to notice the silence and remove the
            // device within Timeout.
            node.Stop();

            Assert.Same(device, await removed.Task.WaitAsync(Timeout));
            // The removed device is also gone from the channel's device list.
            Assert.Empty(manager.GetDevicesByChannel(channel));
        }

        [Fact]
        public void Identifiers_carry_priority_pgn_and_addresses()
        {
            // DM14 from the tool (0xF8) to a node (0x80): PDU1, the destination in the PDU specific byte.
            var dm14 = Id.CreateIdFromPgn(0xD900, 0xF8, 0x80, 6);
            // Priority 6 gives 6 << 26 = 0x18000000, the PGN with destination 0x80 in its low byte
            // adds 0xD980 << 8, and the source 0xF8 ends it, giving 0x18D980F8.
            Assert.Equal(0x18D980F8u, dm14.IdValue);
            Assert.Equal((0xD900u, Id.CommunicationType.PeerToPeer, 0x80u, (byte)0xF8), (dm14.Pgn, dm14.Communication, dm14.PduSpecific, dm14.SourceAddress));

            // DM1 of node 0x80, priority 6: PDU2, the PDU specific byte belongs to the PGN.
            var dm1 = new Id(0x18FECA80);
            // The PDU format 0xFE is 240 or above, so the low byte 0xCA stays part of PGN 0xFECA
            // and no destination is taken from it.
            Assert.Equal((0xFECAu, 6u, Id.CommunicationType.Broadcast, (byte)0x80), (dm1.Pgn, dm1.Priority, dm1.Communication, dm1.SourceAddress));

            // The data page bit is part of the PGN.
            var paged = Id.CreateIdFromPgn(0x1FECA, 0x80, 0xFF, 3);
            // Priority 3 gives 0x0C000000 and 0x1FECA << 8 gives 0x01FECA00, which with source
            // 0x80 makes 0x0DFECA80; the destination 0xFF is dropped because this PGN is PDU2.
            Assert.Equal((0x0DFECA80u, 0x1FECAu), (paged.IdValue, paged.Pgn));
        }

        [Fact]
        public async Task An_identification_of_five_fields_without_a_closing_star_is_read()
        {
            var node = R600V();
            // Five star-separated fields with no star at the end, unlike the string set in R600V.
            node.Pgns[0xFDC5] = Encoding.ASCII.GetBytes(",A*2212345*Roof*R600V*Lorsavo");

            var (_, _, device) = await Connect(node);

            Assert.Equal(("2212345", "Lorsavo"), (((J1939DeviceIdentity)device.Identity).SerialNumber, ((J1939DeviceIdentity)device.Identity).Manufacturer));
        }

        [Fact]
        public async Task Messages_in_packets_are_delivered_and_a_receiver_may_answer_in_packets()
        {
            // Link feeds frames into the transport layer by hand and records what the layer sends.
            var link = new Link();
            var transport = new TransportLayer(link);
            var received = new List<Pdu>();
            // The handler answers every received message with ten bytes to the global destination,
            // which is more than one frame holds, so the answer itself goes out in packets.
            transport.PduReceived += (_, e) =>
            {
                received.Add(e.Pdu);
                // An answer to all that is longer than one frame.
                _ = transport.Transmit(Id.CreateIdFromPgn(0xFF40, 0, 0xFF, 6), new byte[10]);
            };
            // These are the ten bytes 1 to 10 that both transfers carry.
            var payload = Enumerable.Range(1, 10).Select(i => (byte)i).ToArray();

            // First to the tool after its clear to send, then announced to all (BAM).
            await Task.Run(() =>
            {
                // Control byte 0x10 announces a transfer directed to 0xF8, and 0x20 a broadcast
                // announcement to 0xFF. The PGN byte 0x10 + announce gives 0xFF20 for the first
                // and 0xFF30 for the second.
                foreach (var (format, destination, announce) in new[] { (0xECu, 0xF8u, (byte)0x10), (0xECu, 0xFFu, (byte)0x20) })
                {
                    // The connection management frame (PDU format 0xEC) holds the control byte,
                    // the size 10 as 10, 0, two packets, 0xFF, and then the PGN's three bytes low
                    // byte first.
                    link.Receive(format, destination, new byte[] { announce, 10, 0, 2, 0xFF, (byte)(0x10 + announce), 0xFF, 0 });
                    // Data frames (PDU format 0xEB) carry a sequence number and seven bytes, and
                    // the second packet's trailing 0xFF bytes lie past the 10-byte size.
                    link.Receive(0xEB, destination, new byte[] { 1, 1, 2, 3, 4, 5, 6, 7 });
                    link.Receive(0xEB, destination, new byte[] { 2, 8, 9, 10, 0xFF, 0xFF, 0xFF, 0xFF });
                }
            }).WaitAsync(Timeout);

            // Both transfers are reassembled in order under their announced PGNs.
            Assert.Equal(new[] { 0xFF20u, 0xFF30u }, received.Select(p => p.Pgn));
            Assert.All(received, p => Assert.Equal(payload, p.Data));
            // Only the transfer to the tool is acknowledged (0x13, end of message).
            Assert.Single(link.Sent, p => p.Pgn == 0xEC00 && p.Data[0] == 0x13);
        }

        [Fact]
        public async Task A_node_claiming_the_tools_address_with_a_higher_name_is_answered_and_gives_it_up()
        {
            // This node claims the tool's own address, DefaultServiceToolAddress, with its own
            // NAME.
            var node = new J1939Node(Name(identityNumber: 0x12345, manufacturerCode: 343, function: 0x80, vehicleSystem: 0x10, industryGroup: 2), J1939DeviceManager.DefaultServiceToolAddress);
            var container = StartTests.BuildContainer();
            _disposables.Add(container);
            // The bridging from Connect is written out here because the node may start only after
            // the tool is online.
            var channels = await IxxatChannels.Connect(container);
            _disposables.Add(channels[1].Subscribe(sample => node.Receive(sample.Value.Id, sample.Value.Data), new DataFrames()));
            node.FrameSent += (id, data) => channels[1].Send(id, data, out _, true);
            // Inserted at the front of the disposables, so the node stops before the subscription
            // and the container are disposed.
            _disposables.Insert(0, node);
            var channelManager = ((J1939DeviceManager)container.Resolve<IJ1939DeviceManager>()).GetChannelManagerForChannel(channels[0]);
            await channelManager.GoOnline(J1939DeviceManager.DefaultServiceToolAddress);
            _channelManagers.Add(channelManager);
            // Gives the tool's own claim half a second on the bus before the node starts.
            await Task.Delay(500);

            node.Start();

            // Polls at most 100 times with 50 ms between, about 5 seconds, for the node to end on
            // 0xFE, the J1939 address of a node that could not claim one.
            for (var i = 0; i < 100 && node.Address != 0xFE; i++)
                await Task.Delay(50);
            Assert.Equal(0xFE, node.Address);
        }

        [Fact]
        public void Memory_access_frames_parse_back_to_the_fields_they_were_built_with()
        {
            // After the round trip only the length, pointer type, key and address are compared,
            // and the other two arguments are not checked.
            var dm14 = DM14Request.Parse(DM14Request.Create(300, 0x123456, 0, 2, 1, 0x1234).Data);
            Assert.Equal(((ushort)300, (byte)1, (ushort)0x1234, 0x123456u), (dm14.Length, dm14.PointerType, dm14.Key, dm14.Address));

            // A DM15 as the node sends it: 300 objects, status proceed.
            Assert.Equal(300, DM15Response.Parse(new byte[] { 0x2C, 0x31, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }).Length);
        }

        [Fact]
        public void A_signed_one_byte_variable_reads_and_writes_negative_values()
        {
            // The device answers with the single byte 0xFF.
            var accessor = new Accessor { Response = new byte[] { 0xFF } };
            // An 8-bit signed integer with read and write access, for which the factory creates a
            // long? variable.
            var item = new GenericDataItem(new IMetaData[] { new DataTypeMetaData(DataType.Integer), new BitLengthMetaData(8), new AccessMetaData(Access.ReadWrite) });
            var variable = (ISensorVariable<long?>)new SensorVariableFactory().Create(item, accessor);

            variable.ReadFromDevice();
            // 0xFF read as a signed byte is -1.
            Assert.Equal(-1L, variable.Value);

            variable.Value = -2;
            variable.WriteToDevice();
            // The value -2 goes out in two's complement as 0xFE.
            Assert.Equal(new byte[] { 0xFE }, accessor.Written);
        }

        [Fact]
        public void A_vrft_firmware_version_is_parsed_with_its_four_letter_type()
        {
            // VRFT is a four-letter firmware type where MOF in R600V has three, and the major and
            // minor numbers follow it after underscores.
            var version = R600VFirmwareVersion.CreateFromString("R600VVRFT_01_02_0003");

            Assert.Equal((FirmwareType.VRFT, 1, 2), (version.FirmwareType, version.Major, version.Minor));
        }

        /// <summary>
        /// Incoming frames are raised on demand through Receive, and sent PDUs are only queued in
        /// Sent.
        /// </summary>
        private sealed class Link : IDataLinkLayer
        {
            /// <summary>
            /// A ConcurrentQueue, so sends from any thread can be recorded.
            /// </summary>
            public readonly ConcurrentQueue<Pdu> Sent = new();

            public event EventHandler<PduReceivedEventArgs> PduReceived;

            /// <summary>
            /// Wraps the data in a PDU whose identifier CreateId builds from the given PDU format
            /// and destination together with NodeAddress, and raises it synchronously on the
            /// calling thread.
            /// </summary>
            public void Receive(uint pduFormat, uint destination, byte[] data) =>
                PduReceived?.Invoke(this, new PduReceivedEventArgs(new Pdu(Id.CreateId(pduFormat, destination, NodeAddress, 7, 0, 0), data)));

            public void SendPdu(Pdu pdu) => Sent.Enqueue(pdu);

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Returns Response on every read and keeps the last written bytes in Written.
        /// </summary>
        private sealed class Accessor : IDataItemAccessor
        {
            public byte[] Response;
            public byte[] Written;

            public void WriteVariable(IDataItem item, byte[] data) => Written = data;

            public byte[] ReadVariable(IDataItem item) => Response;
        }

        /// <summary>
        /// A Lorsavo R600V sensor (manufacturer code 343) with its identification parameter groups.
        /// </summary>
        private static J1939Node R600V()
        {
            var node = new J1939Node(Name(identityNumber: 0x12345, manufacturerCode: 343, function: 0x80, vehicleSystem: 0x10, industryGroup: 2), NodeAddress);
            // Star-separated fields from which the identity takes serial number 2212345, part
            // revision A and manufacturer Lorsavo.
            node.Pgns[0xFDC5] = Encoding.ASCII.GetBytes(",A*2212345*Roof*R600V*Lorsavo*");
            // The bootloader version comes first, then the application firmware version.
            node.Pgns[0xFEDA] = Encoding.ASCII.GetBytes("BL_01_00*R600VMOF_01_02_0003*");
            return node;
        }

        /// <summary>
        /// Packs the J1939 NAME: the identity number from bit 0, the manufacturer code from bit 21,
        /// the function from bit 40, the vehicle system from bit 49, the industry group from bit 60
        /// and bit 63 for arbitrary address capable. The fields are not masked, so a value too wide
        /// spills into the next field; 0x1ABCD fits in the 21 bits below 21.
        /// </summary>
        private static ulong Name(int identityNumber, int manufacturerCode, int function, int vehicleSystem, int industryGroup)
        {
            return (ulong)identityNumber | (ulong)manufacturerCode << 21 | (ulong)function << 40 |
                   (ulong)vehicleSystem << 49 | (ulong)industryGroup << 60 | 1UL << 63;
        }

        private static Task<T> NextValue<T>(IJ1939Device device, string signalId)
        {
            // TrySetResult keeps the first sample and ignores later ones; T must match the
            // signal's sample type, else the cast throws.
            var value = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            ((IObservable<Sample<T>>)device.GetSignals().Single(s => s.Id == signalId)).Subscribe(sample => value.TrySetResult(sample.Value));
            return value.Task;
        }

        /// <summary>
        /// The node on the other adapter's channel; the stack's manager from the start's container
        /// (the one given, else a new one).
        /// </summary>
        internal async Task<(J1939DeviceManager Manager, ICanChannel Channel, IJ1939Device Device)> Connect(J1939Node node, IContainer container = null)
        {
            // A container passed in is also disposed with the test.
            container ??= StartTests.BuildContainer();
            _disposables.Add(container);
            var channels = await IxxatChannels.Connect(container);
            var (channel, nodeChannel) = (channels[0], channels[1]);
            // Only data frames reach the node.
            _disposables.Add(nodeChannel.Subscribe(sample => node.Receive(sample.Value.Id, sample.Value.Data), new DataFrames()));
            node.FrameSent += (id, data) => nodeChannel.Send(id, data, out _, true);
            var manager = (J1939DeviceManager)container.Resolve<IJ1939DeviceManager>();
            var created = new TaskCompletionSource<IJ1939Device>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Attached before the node starts and the tool goes online, so the creation event
            // cannot be missed.
            manager.DevicesChanged += (_, e) =>
            {
                if (e.Event == J1939DeviceChangedEventArgs.J1939DeviceEvent.Created)
                    created.TrySetResult(e.Device);
            };
            node.Start();
            // Placed at the front, so the node is disposed before its subscription and the
            // container.
            _disposables.Insert(0, node);
            var channelManager = manager.GetChannelManagerForChannel(channel);

            // The node is found only after the tool has taken the default service tool address.
            await channelManager.GoOnline(J1939DeviceManager.DefaultServiceToolAddress);
            _channelManagers.Add(channelManager);

            // Waits up to Timeout for the created device, and throws a TimeoutException if it
            // never comes.
            return (manager, channel, await created.Task.WaitAsync(Timeout));
        }

        private sealed class DataFrames : Ralrarex.Common.Interfaces.IFilter<CanFrame>
        {
            /// <summary>
            /// Passes only frames of MessageType.Data and drops the rest.
            /// </summary>
            public bool Evaluate(CanFrame value) => value.MessageType == MessageType.Data;
        }
    }
}
