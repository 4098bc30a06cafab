/*
 * Takes the connectivity add-on's group and document view models from the start's container by
 * their concrete type with Component, then joins them with Show in the same way the group holder
 * does. Traffic is then driven over the two Ixxat adapters. The raw trace test sends one frame in
 * each direction between the two channels. The CANopen trace test raises an EMCY and reads an SDO
 * on a node with id 5, and the emergency test uses nodes 5 and 6. Receiving is asynchronous, so
 * each test polls with CanOpenNodeBus.Eventually before it checks rows, exports or the filter
 * string.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Autofac.Core.Resolving;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Tracing;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;
using Ralrarex.Tests.CanOpen;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Connectivity
{
    /// <summary>
    /// The connectivity add-on's CAN and CANopen traces and EMCY group, taken from the start's
    /// container and joined as the group holder joins them, on the Ixxat stand-in adapters and the
    /// CANopen node stand-in. The CANopen trace's rows and the J1939 rows' interpretation hold WPF
    /// brushes: they are followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanTraceTests
    {
        [Fact]
        public async Task TheRawTraceOfAChannelShowsWhatItReceivedAndSentAndItsExportWritesIt()
        {
            using var container = StartTests.BuildContainer();
            var channels = await IxxatChannels.Connect(container);
            var (channel, other) = (channels[0], channels[1]);
            // Both channels use the same rate, and the CSV export's first line reports it as "500
            // kbit/s".
            channel.CurrentBaudRate = other.CurrentBaudRate = BaudRate.BaudRate500;
            var settings = Component<RawCanSettingsGroupViewModel, IGroupContentViewModel>(container);
            var export = Component<TraceExportGroupViewModel, IGroupContentViewModel>(container);
            var document = Component<RawCanDocViewModel, IDocViewModel>(container);
            Show(new Selected(channel), document, settings, export);

            // The trace starts before any frame is sent, so both frames below are recorded.
            settings.StartTrace();
            // This frame is received on the traced channel and becomes the RX row, while the next
            // one is sent from it and becomes the TX row.
            other.Send(0x123, new byte[] { 1, 2, 3 });
            channel.Send(0x7E5, new byte[] { 0xAB });
            var rows = ((TraceRawDisplayViewModel)document.TraceDisplayViewModel).Messages;
            await CanOpenNodeBus.Eventually(() => rows.Count == 2);
            settings.StopTrace();

            // The order in which the RX and TX rows arrive is not fixed, so they are sorted by Id
            // before the comparison.
            Assert.Equal(new[] { ("RX", "123", "01 02 03"), ("TX", "7E5", "AB") }, rows.Select(r => (r.Direction, r.Id, r.Data)).OrderBy(r => r.Id));
            Assert.True(export.CanExport);
            var csv = new StringWriter();
            await export.TraceExporter.ExportAsync(csv, ";");
            var lines = csv.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // The CSV begins with the baud-rate line and the column headers, and the frame rows
            // follow with the chosen ";" separator.
            Assert.Equal(new[] { "Baud rate;500 kbit/s", "Time;Direction;ID;DLC;Data" }, lines.Take(2));
            Assert.Contains(lines.Skip(2), l => l.EndsWith(";RX;123;3;01 02 03"));
            var asc = new StringWriter();
            await export.TraceExporter.ExportAsyncAsc(asc);
            // The ASC line gives channel 1, the identifier, the direction, "d", a length of 1 and
            // the data byte.
            Assert.Contains(asc.ToString().Split(Environment.NewLine), l => l.EndsWith(" 1  7E5             Tx   d 1 AB"));
        }

        /// <summary>
        /// The document makes a row (with its WPF colour) of each event it receives: it is joined to
        /// the trace's settings when the trace stops, which hands the stopped trace to the export.
        /// </summary>
        [Fact]
        public async Task TheCanOpenTraceOfADeviceIsExportedWithTheFunctionsTheFilterSelects()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", 5);
            await using var bus = await CanOpenNodeBus.Start(node);
            // Node id 5 matches the node created above, so the manager talks to that node.
            var device = await bus.Manager.ConnectDevice(5, bus.Channel);
            var traceSettings = Component<CanOpenDeviceTraceGroupViewModel, IGroupContentViewModel>(bus.Container);
            var filter = Component<CanOpenTraceFilterGroupViewModel, IGroupContentViewModel>(bus.Container);
            var export = Component<TraceExportGroupViewModel, IGroupContentViewModel>(bus.Container);
            var document = Component<CanOpenTraceDocViewModel, IDocViewModel>(bus.Container);
            Show(new Selected(device), document, filter, export);
            // The trace settings are left out of Show; their item is set here, and they are joined
            // to the document only after the events arrive.
            traceSettings.UpdateCurrentItem(new Selected(device));

            traceSettings.StartTrace();
            node.Emergency(0x4210, 0x09);
            // The awaited upload of 6000h sub-index 0 produces the SDO row that is checked below.
            await ((CanOpenDevice)device).SdoService.ReadIndexAsync(0x6000, 0);
            // The EMCY arrives asynchronously, so the wait is on the trace manager's history for
            // this device.
            await CanOpenNodeBus.Eventually(() => bus.Container.Resolve<ITraceManager>().GetTrace<ICanOpenEvent>(device).GetHistory().OfType<EmcyMessage>().Any());
            GroupConnector.Connect(traceSettings, document);
            traceSettings.StopTrace();
            // Turning off these five functions leaves EMCY and SDO, which is what the expected
            // filter string lists.
            foreach (var show in new Action<bool>[] { v => filter.ShowNmt = v, v => filter.ShowTxPdo = v, v => filter.ShowSrdo = v, v => filter.ShowSync = v, v => filter.ShowHeartbeat = v })
                show(false);

            var csv = new StringWriter();
            await export.TraceExporter.ExportAsync(csv, ",");
            // The two header lines are skipped; column 1 holds the node id, column 2 the function
            // and column 3 the description.
            var rows = csv.ToString().Split(Environment.NewLine).Skip(2).Select(l => l.Split(',')).ToList();
            Assert.Contains(rows, r => r[1..3].SequenceEqual(new[] { "5", "EMCY" }) && r[3].Contains("0x4210"));
            Assert.Contains(rows, r => r[1..3].SequenceEqual(new[] { "5", "SDO" }) && r[3] == "Upload 6000h sub-index 0");
            Assert.Equal("([Function] = 'EMCY' OR [Function] = 'SDO' )", document.FilterString);
        }

        [Fact]
        public async Task TheEmergencyGroupKeepsTheLatestEmergencyOfEachNodeOnTheChannel()
        {
            var nodes = new[] { CanOpenNodeBus.Node("TestNode.eds", 5), CanOpenNodeBus.Node("TestNode.eds", 6) };
            await using var bus = await CanOpenNodeBus.Start(nodes);
            var group = Component<CanEmcyMessagesViewModel, IGroupContentViewModel>(bus.Container);
            group.UpdateCurrentItem(new Selected(bus.Channel));

            nodes[0].Emergency(0x4210, 0x09);
            nodes[1].Emergency(0x8130, 0x11);
            // First one emergency from each node is awaited, and then node 5's second emergency
            // must replace its first instead of adding an entry.
            await CanOpenNodeBus.Eventually(() => group.LastReceivedEmcyMessages.Count == 2);
            nodes[0].Emergency(0x5000, 0x01);
            await CanOpenNodeBus.Eventually(() => group.LastReceivedEmcyMessages.Any(m => m.LongDescription.Contains("(0x5000)")));

            // One entry per node remains, and node 5's replaced entry comes after node 6's.
            Assert.Equal(new[] { "6", "5" }, group.LastReceivedEmcyMessages.Select(m => m.NodeId));
            Assert.True(group.AnyMessages);
        }

        /// <summary>
        /// As the group holder shows a document for the selected item: its groups joined to it.
        /// </summary>
        private static void Show(IItemModelContainer item, IDocViewModel document, params IGroupContentViewModel[] groups)
        {
            document.UpdateCurrentItem(item);
            // Only groups that report an association with this item and document are given the
            // item and connected.
            foreach (var group in groups.Where(g => g.IsGroupAssociatedWith(item, document)))
            {
                group.UpdateCurrentItem(item);
                GroupConnector.Connect(group, document);
            }
        }

        /// <summary>
        /// The one component of the type among those registered as the service (the others, WPF
        /// objects among them, are not built).
        /// </summary>
        private static T Component<T, TService>(IContainer container)
        {
            var service = new TypedService(typeof(TService));
            // Single throws if no registration, or more than one, for the service has T as its
            // limit type.
            var registration = container.ComponentRegistry.ServiceRegistrationsFor(service).Single(r => r.Registration.Activator.LimitType == typeof(T));
            // Only this one registration is resolved, so the other components registered for the
            // service are never activated.
            return (T)container.ResolveComponent(new ResolveRequest(service, registration, Array.Empty<Parameter>()));
        }
    }
}
