/*
 * Runs the start's CANopen device layer against a node built from TestNode.eds with node ID 5,
 * which CanOpenNodeBus starts on the bus; each test uses the bus's container, manager and channel.
 * Tests compare what the device reports with the node's object dictionary, read directly as
 * node[index, subIndex], and drive the node's own behaviour: NMT commands, heartbeat loss and
 * emergencies. Conditions that settle over time are awaited with CanOpenNodeBus.Eventually rather
 * than checked once. Each bus is disposed asynchronously when its test ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Autofac;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.NodeHistory;
using CanOpenDeviceType = Ralrarex.Common.Devices.CanOpen.CanOpenDevice;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.App;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.Names;
using Ralrarex.Tests.Common;
using Ralrarex.Visuals.UserControls.CanOpen;
using Xunit;

namespace Ralrarex.Tests.CanOpen
{
    /// <summary>
    /// The CANopen device layer of the start's container on the channel of an Ixxat adapter, with
    /// the CANopen node stand-in on the other adapter of its bus.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanOpenDeviceTests
    {
        /// <summary>
        /// The same id is given to the node and to every connect call that should succeed.
        /// </summary>
        private const byte NodeId = 5;

        [Fact]
        public async Task A_node_found_by_SDO_connects_into_the_node_history_with_its_identity_follows_NMT_and_is_offline_while_its_heartbeat_is_lost()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);

            // Exactly one node answers the SDO scan over the range given as (1, 10), and it
            // carries the identity read from the node.
            var found = Assert.Single(await bus.Container.Resolve<ICanOpenDeviceDiscovery>().DiscoverDevicesBySdo(bus.Channel, Tuple.Create(1, 10)));
            Assert.Equal((NodeId, 0x1A2L, 0x77L, 0xC0FFEEL, "Test encoder"),
                (found.NodeId, found.DeviceInfo.VendorId, found.DeviceInfo.ProductCode, found.DeviceInfo.SerialNumber, found.DeviceInfo.DeviceName));

            var history = bus.Container.Resolve<INodeHistoryService>();
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(found.NodeId, found.Channel);
            // Connecting records the node in the node history with its name and the connection's
            // baud rate.
            Assert.Contains(history.HistoryItems, i => (i.NodeId, i.DeviceName, i.BaudRate) == (NodeId, "Test encoder", device.Configuration.BaudRate));
            var info = new DeviceInfoViewModel(bus.Container.Resolve<INameService>(), 0);
            info.UpdateCurrentItem(new Selected(device));
            // The info view shows ids as upper-case hex with a 0x prefix, for example vendor 0x1A2
            // as "0x1A2".
            Assert.Equal((NodeId, "0x20196", "0x1A2", "0x77", "0x10001", "1.2.3", "Test encoder"),
                (info.NodeId, info.DeviceType, info.VendorId, info.ProductCode, info.RevisionNumber, info.SoftwareVersion, info.DeviceNameVm.DefaultText));
            Assert.Equal("Test encoder", device.Eds.DeviceInfo.ProductName);
            Assert.Contains(device, bus.Channel.SubDevices);
            var nmt = new DeviceNmtViewModel(1);
            nmt.UpdateCurrentItem(new Selected(device));
            // A freshly connected node is pre-operational.
            await CanOpenNodeBus.Eventually(() => nmt.NmtState == NmtState.PreOperational);

            nmt.StartNode();
            // The node's State uses the CANopen heartbeat codes: 5 is operational, 4 is stopped
            // and 127 (0x7F) is pre-operational.
            await CanOpenNodeBus.Eventually(() => node.State == 5 && nmt.NmtState == NmtState.Operational);
            nmt.StopNode();
            await CanOpenNodeBus.Eventually(() => node.State == 4 && nmt.NmtState == NmtState.Stopped);
            nmt.EnterPreOperational();
            await CanOpenNodeBus.Eventually(() => node.State == 127 && nmt.NmtState == NmtState.PreOperational);

            Assert.True(bus.Manager.GetOnlineObservationActive(device));
            node.HeartBeatLost = true;
            // While heartbeats are missing the device is not operational, and it recovers once
            // they resume.
            await CanOpenNodeBus.Eventually(() => !device.IsOperational);
            node.HeartBeatLost = false;
            await CanOpenNodeBus.Eventually(() => device.IsOperational);
        }

        [Fact]
        public async Task A_node_ID_that_nothing_answers_fails_to_connect_and_the_node_that_answers_still_connects()
        {
            await using var bus = await CanOpenNodeBus.Start(CanOpenNodeBus.Node("TestNode.eds", NodeId));

            // Nothing answers at node 77, so the SDO times out; the node at 5 still connects
            // afterwards on the same channel.
            Assert.Equal(SdoAbortCode.SDO_protocol_timed_out, (await Assert.ThrowsAsync<SdoAbortException>(() => bus.Manager.ConnectDevice(77, bus.Channel))).AbortCode);
            Assert.Equal(NodeId, (await bus.Manager.ConnectDevice(NodeId, bus.Channel)).Configuration.NodeId);
        }

        [Fact]
        public async Task Objects_are_read_and_written_expedited_and_segmented_and_a_missing_or_read_only_object_gives_its_abort_code()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var trace = new List<ICanOpenEvent>();
            using var _ = device.ServiceTrace.Subscribe(trace.Add);

            var operating = device.GetVariable<ISensorVariable<ulong?>>("6000_Operating parameters");
            operating.Value = 0x0104;
            operating.WriteToDevice();
            // The value 0x0104 reaches the node little-endian, as the bytes 04 01.
            Assert.Equal(new byte[] { 0x04, 0x01 }, node[0x6000, 0]);

            var location = device.GetVariable<ISensorVariable<string>>("2000_Location");
            // The string is longer than the four bytes an expedited SDO carries, so the write and
            // the read use segmented transfer.
            location.Value = "Hall 7, line 3, station 12";
            location.WriteToDevice();
            // The node's value is changed directly, so the read must fetch it anew rather than
            // return the value written above.
            node[0x2000, 0] = Encoding.UTF8.GetBytes("Hall 9, line 1, station 40");
            Assert.True(location.ReadFromDevice());
            Assert.Equal("Hall 9, line 1, station 40", location.Value);

            Assert.Equal(SdoAbortCode.Object_does_not_exist_in_the_object_dictionary,
                (await Assert.ThrowsAsync<SdoAbortException>(() => device.SdoService.ReadIndexAsync(0x7777, 0))).AbortCode);
            Assert.Equal(SdoAbortCode.Attempt_to_write_a_read_only_object,
                (await Assert.ThrowsAsync<SdoAbortException>(() => device.SdoService.WriteIndexAsync(0x6004, 0, new byte[4]))).AbortCode);
            // Aborted transfers also appear in the service trace, with their index and abort code.
            Assert.Contains(trace.OfType<SdoEvent>(), e => e.Index == 0x7777 && e.AbortCode == SdoAbortCode.Object_does_not_exist_in_the_object_dictionary);
        }

        [Fact]
        public async Task An_emergency_is_shown_with_its_error_code_and_kept_in_the_error_history()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var received = new TaskCompletionSource<EmcyMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.EmcyService.EmcyReceived += (_, e) => received.TrySetResult(e.EmcyMessage);

            node.Emergency(0x4210, 0x09, 0xAA);
            var emcy = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // Error code 0x4210 is classed as TemperatureDevice, with register 0x09 and the first
            // manufacturer byte 0xAA.
            Assert.Equal((EmcyErrorCodeClass.TemperatureDevice, (byte)0x09, (byte)0xAA), (emcy.ErrorCodeClass, emcy.ErrorRegister, emcy.ManufacturerSpecificErrorCode[0]));
            Assert.Equal(emcy, Assert.Single(device.EmcyService.GetEmcyHistory()));
            Assert.Equal(emcy, Assert.Single(device.EmcyService.GetActiveEmcyMessages()));
            var field = device.GetVariable<ISensorVariable<IEnumerable<ISensorVariable>>>("1003_Pre-defined error field");
            field.ReadFromDevice();
            // The error field's four entries list 0x4210 first, and the rest are empty.
            Assert.Equal(new ulong?[] { 0x4210, null, null, null }, field.Value.Cast<ISensorVariable<ulong?>>().Select(v => v.Value));

            node.Emergency(0, 0);
            await CanOpenNodeBus.Eventually(() => device.EmcyService.GetEmcyHistory().Count() == 2);
            // An emergency with error code 0 clears the active messages, yet it is kept in the
            // history, which makes two entries.
            Assert.Empty(device.EmcyService.GetActiveEmcyMessages());
        }

        [Fact]
        public async Task A_changed_PDO_mapping_is_written_back_and_carries_its_signals_and_stored_parameters_survive_a_reset_until_restored()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var pdos = device.PdoConfigurationService;

            var settings = await pdos.ReadSettings(TxPdo.TxPdo1);
            // TxPdo1 starts valid on CAN id 0x180 + 5 = 0x185, event-driven manufacturer-specific,
            // with event timer 50.
            Assert.Equal((true, (ushort)(0x180 + NodeId), PdoTransmissionType.EventDrivenManufacturerSpecific, 50UL),
                (settings.Valid, settings.CanId, settings.TransmissionType, settings.EventTimer));
            Assert.Equal(new[] { (0x6004, 0, 32) }, (await pdos.ReadMappings(TxPdo.TxPdo1)).Select(m => ((int)m.Index, (int)m.SubIndex, (int)m.BitLength)));

            var mappable = pdos.GetMappableItems().ToList();
            // The order of the list sets the mapping order: 0x6030 sub 1 first, then 0x6004.
            await pdos.WriteMappings(TxPdo.TxPdo1, new[] { mappable.Single(i => i.Index == 0x6030), mappable.Single(i => i.Index == 0x6004) });
            Assert.Equal(new byte[] { 2 }, node[0x1A00, 0]);
            // A mapping entry packs index, sub-index and bit length: 0x60300110 is index 0x6030,
            // sub 0x01, 0x10 = 16 bits.
            Assert.Equal(BitConverter.GetBytes(0x60300110u), node[0x1A00, 1]);
            var speed = (ISignal<int>)device.GetSignals().Single(s => s.Id == "6030_01_Speed value channel 1");
            var position = (ISignal<uint>)device.GetSignals().Single(s => s.Id == "6004_Position value");
            await CanOpenNodeBus.Eventually(() => speed.IsActive);
            // The first-value tasks are taken before StartNode, so the first PDO values after the
            // start are not missed.
            var speedValue = speed.FirstAsync().ToTask();
            var positionValue = position.FirstAsync().ToTask();
            // The node sends PDOs only once it is operational.
            device.NmtService.StartNode();
            Assert.Equal(-5, (await speedValue.WaitAsync(TimeSpan.FromSeconds(10))).Value);
            Assert.Equal(1234u, (await positionValue.WaitAsync(TimeSpan.FromSeconds(10))).Value);

            // Stored through the store and restore group's first button (all parameters); its
            // restore asks in a dialog (WPF), so the block restores here. The container's core
            // services hold the WPF resource manager: the group takes those the store button uses.
            await device.SdoService.WriteIndexAsync(0x6000, 0, new byte[] { 7, 0 });
            var services = new CoreServices(null, null, null, null, null, bus.Container.Resolve<INotificationService>(), null);
            var storeAndRestore = new DeviceStoreAndRestoreViewModel(services, 4, null);
            storeAndRestore.UpdateCurrentItem(new Selected(device));
            await ((StoreOnCommandViewModel)storeAndRestore.StoreButtons[0]).Execute();
            // The value 9 written after storing shows that a reset brings back the stored 7, not
            // the last written value.
            await device.SdoService.WriteIndexAsync(0x6000, 0, new byte[] { 9, 0 });
            device.NmtService.ResetNode();
            await CanOpenNodeBus.Eventually(() => node[0x6000, 0][0] == 7);
            Assert.True(device.StorageHandler.AllParameters.CanRestore);
            await device.StorageHandler.AllParameters.Restore();
            // After the restore, a reset loads the default value 0 again.
            device.NmtService.ResetNode();
            await CanOpenNodeBus.Eventually(() => node[0x6000, 0][0] == 0);
        }
    }
}
