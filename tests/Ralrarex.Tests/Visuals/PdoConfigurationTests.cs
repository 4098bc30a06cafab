using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Notifications;
using Ralrarex.Tests.CanOpen;
using Ralrarex.Tests.Common;
using Ralrarex.Visuals.UserControls.CanOpen;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The PDO configuration tab of a CANopen device, made as the connectivity add-on makes it on
    /// the device's PDO configuration service: the CANopen device of the start's container, the
    /// node stand-in on its bus (TX PDO 1 maps the position value; 8 bytes, 4 mapping entries).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class PdoConfigurationTests
    {
        private const byte NodeId = 6;

        [Fact]
        public async Task Objects_mapped_in_the_configurator_are_placed_behind_the_device_s_and_written_to_the_device()
        {
            var node = CanOpenNodeBus.Node("TestNode.eds", NodeId);
            // await using disposes the bus asynchronously at the end of the test, after the
            // configurator declared below it, since disposal runs in reverse order of declaration.
            await using var bus = await CanOpenNodeBus.Start(node);
            using var configurator = await Configurator(bus);
            // Single() also asserts that the configurator offers exactly one TX PDO.
            var txPdo1 = configurator.TxPdoConfigurationViewModels.Single();
            // Before any edit the grid holds only the entry the node already maps: the position
            // value at column 0, spanning 4.
            Assert.Equal(new[] { ("Position value", 0, 4) }, Grid(txPdo1));

            Add(configurator, "Speed value channel 1");
            // The added object takes the first free column, right after the 4-wide position value:
            // column 4, span 2.
            Assert.Equal(new[] { ("Position value", 0, 4), ("Speed value channel 1", 4, 2) }, Grid(txPdo1));
            Assert.True(txPdo1.CanApplyMappings);
            // Applying writes the edited mapping to the node: sub 0 of 0x1A00 then holds the entry
            // count 2, and sub 2 holds the new entry, compared as the bytes BitConverter gives for
            // the expected value.
            await txPdo1.ApplyMappings();

            Assert.Equal(new byte[] { 2 }, node[0x1A00, 0]);
            Assert.Equal(BitConverter.GetBytes(0x60300110u), node[0x1A00, 2]);
            // CanApplyMappings is true before applying and false once the mapping has been
            // written.
            Assert.False(txPdo1.CanApplyMappings);
        }

        [Fact]
        public async Task An_object_that_does_not_fit_is_refused_and_a_removed_one_closes_the_gap()
        {
            await using var bus = await CanOpenNodeBus.Start(CanOpenNodeBus.Node("TestNode.eds", NodeId));
            using var configurator = await Configurator(bus);
            var txPdo1 = configurator.TxPdoConfigurationViewModels.Single();

            // Two speed values fill columns 4 and 6, which uses all 8 bytes, so the 4-wide
            // position value no longer fits and its add button refuses it.
            Add(configurator, "Speed value channel 1");
            Add(configurator, "Speed value channel 1");
            Select(configurator, "Position value");
            Assert.False(configurator.AddToTxPdoButtonViewModels.Single().CanExecute);

            // Removing the entry at index 1 (the first speed value) moves the remaining speed
            // value left to column 4, closing the gap.
            txPdo1.MappingsViewModel.MappedItemViewModels[1].Remove();
            Assert.Equal(new[] { ("Position value", 0, 4), ("Speed value channel 1", 4, 2) }, Grid(txPdo1));
            // Revert drops the unapplied edits and returns the grid to the mapping the node holds.
            txPdo1.RevertMappings();
            Assert.Equal(new[] { ("Position value", 0, 4) }, Grid(txPdo1));
        }

        /// <summary>
        /// Connects the node through the bus's manager on its channel and casts the result to
        /// CanOpenDevice to reach the PDO configuration service. Initialize runs here, before any
        /// test reads the configurator's PDO lists.
        /// </summary>
        private static async Task<PdoConfiguratorViewModel> Configurator(CanOpenNodeBus bus)
        {
            var device = (CanOpenDevice)await bus.Manager.ConnectDevice(NodeId, bus.Channel);
            var configurator = new PdoConfiguratorViewModel(device.PdoConfigurationService, new NotificationService(new EventAggregator()), null);
            configurator.Initialize();
            return configurator;
        }

        private static void Select(PdoConfiguratorViewModel configurator, string name)
        {
            // First throws if no mapping item has that name.
            configurator.SelectedMappingItem = configurator.MappingItemViewModels.First(i => i.Name == name);
        }

        private static void Add(PdoConfiguratorViewModel configurator, string name)
        {
            Select(configurator, name);
            // Single() expects one add-to-TX-PDO button, matching the single TX PDO.
            configurator.AddToTxPdoButtonViewModels.Single().Execute();
        }

        private static IEnumerable<(string, int, int)> Grid(TxPdoConfigurationViewModel txPdo)
        {
            // ToList takes a snapshot of the tuples, so Assert.Equal compares fixed values rather
            // than a live query over the mapped items.
            return txPdo.MappingsViewModel.MappedItemViewModels.Select(i => (i.MappingItemViewModel.Name, i.Column, i.ColumnSpan)).ToList();
        }
    }
}
