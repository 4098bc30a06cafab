/*
 * Each CANopen test builds a node from TestNode.eds at NodeId, starts it on a bus with
 * CanOpenNodeBus.Start, and disposes the bus when the test ends. It then either connects the node
 * as a device through bus.Manager or takes the services it needs from bus.Container, and builds
 * the group under test. The group is handed the channel or the device wrapped in Selected, as the
 * item selector would hand it on. After each step that acts on the node, the test polls with
 * CanOpenNodeBus.Eventually, because frames and state changes arrive asynchronously. The last test
 * needs no bus: it uses the SensorOnStandIn setup instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.NodeHistory;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Plugins.AddOns.Connectivity.Groups;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;
using Ralrarex.Tests.CanOpen;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;
using CanOpenDeviceType = Ralrarex.Common.Devices.CanOpen.CanOpenDevice;

namespace Ralrarex.Tests.Connectivity
{
    /// <summary>
    /// The connectivity add-on's CANopen groups and generic sensor groups on the CANopen node
    /// stand-in (the start's container, as CanOpenNodeBus joins it) and on the IO-Link master
    /// stand-in. The raw data document's read and write panels hold WPF brushes and icons: the
    /// parameter accessor they call is run here.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanOpenGroupTests
    {
        /// <summary>
        /// The node's address. It also fixes the COB-IDs the tests expect: the first transmit PDO
        /// goes out as 0x180 + 5 = 0x185.
        /// </summary>
        private const byte NodeId = 5;

        /// <summary>
        /// The group's buttons ask in a dialog (WPF) before they send: the broadcast is sent here
        /// as a confirmed button sends it, through the channel's NMT manager.
        /// </summary>
        [Fact]
        public async Task The_NMT_group_lists_the_broadcasts_sent_on_its_channel()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var nmtManager = bus.Container.Resolve<ICanOpenNmtManager>();
            // The group is built on the same NMT manager the test sends through, so the broadcasts
            // sent below are the ones the group lists.
            var group = new CanNmtViewModel(null, nmtManager);
            group.UpdateCurrentItem(new Selected(bus.Channel));
            // Before anything is sent on the channel, the group shows "-".
            Assert.Equal("-", group.LastNmtEvent);

            nmtManager.GetNmtManagerForChannel(bus.Channel).StartAllNodes();
            // Waiting for state 5, CANopen's operational state, before sending the stop keeps the
            // two commands in order.
            await CanOpenNodeBus.Eventually(() => node.State == 5);
            nmtManager.GetNmtManagerForChannel(bus.Channel).StopNode(NodeId);
            await CanOpenNodeBus.Eventually(() => node.State == 4);
            // The list puts the newest event first, so the stop sent second is on lines[0] and the
            // start on lines[1].
            var lines = group.LastNmtEvent.Split('\n');
            Assert.Equal(2, lines.Length);
            Assert.EndsWith($"Stop node {NodeId}", lines[0]);
            Assert.EndsWith("Start all nodes", lines[1]);
        }

        [Fact]
        public async Task The_emergency_group_lists_the_node_s_active_emergency_and_its_history()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var group = new DeviceEmergencyViewModel();
            group.UpdateCurrentItem(new Selected(device));
            Assert.False(group.HasEmergency);

            // This sends an emergency with error code 0x4210 and error register 0x09, followed by
            // one more byte. The long description must carry the code as "(0x4210)".
            node.Emergency(0x4210, 0x09, 0xAA);
            await CanOpenNodeBus.Eventually(() => group.HasEmergency);
            var shown = Assert.Single(group.ActiveEmergency);
            Assert.Equal(NodeId.ToString(), shown.NodeId);
            Assert.Contains("(0x4210)", shown.LongDescription);

            // An emergency with error code 0 clears the active one. The history then holds two
            // entries, the fault and the reset.
            node.Emergency(0, 0);
            await CanOpenNodeBus.Eventually(() => !group.HasEmergency && group.EmergencyHistory.Count == 2);
        }

        [Fact]
        public async Task The_sync_group_triggers_the_node_s_synchronous_PDO_once_or_cyclically()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            // Sub-index 2 of object 0x1800 is the first transmit PDO's transmission type. Value 1
            // makes the node send that PDO after every SYNC. It is set before the bus starts.
            node[0x1800, 2] = new byte[] { 1 };
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var pdoFrames = 0;
            // This counts only frames from the node's first transmit PDO (0x185). The subscription
            // is disposed when the test ends.
            using var _ = bus.Channel.Subscribe(sample =>
            {
                if (sample.Value.Id == 0x180 + NodeId)
                    pdoFrames++;
            });
            var group = new DeviceSyncViewModel();
            group.UpdateCurrentItem(new Selected(device));
            Assert.False(group.ShowPdoSyncConfigurationHint);
            // A node sends PDOs only while operational, so the SYNCs are sent only after it
            // reaches state 5.
            device.NmtService.StartNode();
            await CanOpenNodeBus.Eventually(() => node.State == 5);

            group.SendSingleSync();
            // One SYNC must yield exactly one PDO.
            await CanOpenNodeBus.Eventually(() => pdoFrames == 1);

            group.CyclicSyncInterval = 9;
            // An interval of 9 is refused and 20 is accepted, so the group's lower limit lies
            // between them.
            Assert.False(group.CanStartCyclicSync);
            group.CyclicSyncInterval = 20;
            group.ToggleSyncActive();
            Assert.Equal("Stop cyclic SYNC", group.ToggleSyncButtonText);
            // At least three more PDOs after the single one show that the cyclic SYNC has
            // repeated.
            await CanOpenNodeBus.Eventually(() => pdoFrames >= 4);
            group.ToggleSyncActive();
            Assert.False(group.IsCyclicSyncActive);
        }

        [Fact]
        public async Task The_add_devices_group_connects_the_node_it_discovers_by_SDO()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            // Of the core services, only the notification service is given. The group reports
            // through it.
            var services = new CoreServices(null, null, null, null, null, bus.Container.Resolve<INotificationService>(), null);
            var group = new AddDevicesViewModel(bus.Manager, bus.Container.Resolve<ICanOpenDeviceDiscovery>(),
                bus.Container.Resolve<INodeHistoryService>(), services, null, bus.Container.Resolve<IItemSelectorNavigator>());
            group.UpdateCurrentItem(new Selected(bus.Channel));
            group.SpecificNodeId = NodeId;
            Assert.True(group.CanConnectSpecificNodeId);

            // SDO discovery connects the node that answers. The group's texts and flags then
            // reflect a connected node.
            await group.DiscoverCanOpenDevices(AddDevicesViewModel.DiscoveryMethod.SDO);

            // Exactly one CANopen device must be on the channel, so discovery did not add the node
            // twice.
            var device = Assert.Single(bus.Manager.GetDevicesByChannel(bus.Channel).OfType<ICanOpenDevice>());
            Assert.Equal(NodeId, device.Configuration.NodeId);
            Assert.Equal($"Node {NodeId} is connected", group.SpecificConnectText);
            Assert.False(group.CanConnectSpecificNodeId);
            Assert.True(group.CanAddDevices);
        }

        [Fact]
        public async Task The_raw_data_document_s_parameter_access_reads_and_writes_the_node_by_SDO_and_reports_an_abort()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var accessor = new CanOpenParameterAccessor(device.SdoService);

            // The bytes are checked twice: directly in the node's dictionary, and read back over
            // SDO through the same accessor.
            await accessor.WriteParameter(0x6000, 0, new byte[] { 7, 0 });
            Assert.Equal(new byte[] { 7, 0 }, node[0x6000, 0]);
            Assert.Equal(new byte[] { 7, 0 }, await accessor.ReadParameter(0x6000, 0));
            // The panel converts the bytes ordered for display as little-endian, as SDO carries them.
            Assert.Equal(7L, ByteArrayConverter.ToSignedInteger(accessor.OrderBytesForDisplay(node[0x6000, 0], DataFormatType.Integer), 16, 0));
            // The bytes {7, 0} read as a little-endian 16-bit value give 7, both signed and
            // unsigned.
            Assert.Equal(7UL, ByteArrayConverter.ToUnsignedInteger(accessor.OrderBytesForDisplay(node[0x6000, 0], DataFormatType.UInteger), 16, 0));
            // The node does not know index 0x7777, so it aborts the read. The accessor surfaces
            // that abort as ParameterAccessFailedException.
            await Assert.ThrowsAsync<ParameterAccessFailedException>(() => accessor.ReadParameter(0x7777, 0));
        }

        [Fact]
        public async Task The_object_info_group_shows_the_selected_EDS_object_s_index_type_access_and_size()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            await using var bus = await CanOpenNodeBus.Start(node);
            var device = (CanOpenDeviceType)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var group = new EdsVariableInfoGroupViewModel();

            // Object 0x6004 is taken from the device's mappable PDO items. It is wrapped in Entry
            // because SetItem takes an IHaveDataItem.
            group.SetItem(new Entry(device.PdoConfigurationService.GetMappableItems().Single(i => i.Index == 0x6004)));

            // The index is shown with its sub-index as "0x6004-00".
            Assert.Equal(("0x6004-00", "Read-only", "32 bit"), (group.Index, group.Access, group.Size));
            // Setting null leaves the group with no data item, without error.
            group.SetItem(null);
            Assert.True(group.HasNoDataItem);
        }

        [Fact]
        public void The_direct_parameter_page_and_sensor_info_groups_show_the_IO_Link_device_s_identity()
        {
            using var setup = new SensorOnStandIn();
            var page = new DirectParameterPage1ViewModel();
            page.UpdateCurrentItem(new Selected(setup.Sensor));
            Assert.Equal((888, 70001, "1.1", "3 Bytes", "8 Bit(s)"),
                (page.VendorId, page.DeviceId, page.RevisionId, page.ProcessDataInLength, page.ProcessDataOutLength));

            // The empty sequence gives the group no port requirement configurations.
            var info = new SensorInfoViewModel(setup.Names, null, Enumerable.Empty<Ralrarex.Common.IoLink.Configuration.IRequirePortsConfiguration>());
            info.UpdateCurrentItem(new Selected(setup.Sensor));
            // The test device's IODD names none of the identification texts.
            Assert.Equal(("888", "70001", "N/A", "N/A"), (info.VendorId, info.DeviceId, info.ProductText, info.FirmwareRevision));
        }

        /// <summary>
        /// This adapts a bare data item to the IHaveDataItem that SetItem expects.
        /// </summary>
        private sealed class Entry(Ralrarex.Common.Import.IoLink.DataItem.IDataItem item) : Ralrarex.Common.Interfaces.IHaveDataItem
        {
            public Ralrarex.Common.Import.IoLink.DataItem.IDataItem Item { get; } = item;
        }
    }
}
