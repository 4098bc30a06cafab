using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using CanOpenDevice.StandIn;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.UserControls.CanOpen;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The PDO configuration tab of a CANopen device (the stand-in device's PDO configuration):
    /// the TX PDO's mappings read from the device, objects mapped into it and written back.
    /// </summary>
    public sealed class PdoConfigurationTests : IDisposable
    {
        private readonly CanOpenPdoDevice _device = new();
        private readonly PdoConfiguratorViewModel _configurator;

        public PdoConfigurationTests()
        {
            _device.Settings[TxPdo.TxPdo1] = new PdoCommunicationSettings
            {
                Valid = true, CanId = 0x181, TransmissionType = PdoTransmissionType.SynchronousEverySync, EventTimer = 100,
                CobIdIsWritable = true, TransmissionTypeIsWritable = true, EventTimerIsWritable = true
            };
            _device.MappingEntries = 8;
            _device.MappableItems.AddRange(new[] { Item(0x6000, 1, "Position", 32), Item(0x6001, 0, "Speed", 16), Item(0x6002, 0, "Status", 8) });
            _device.Mappings[TxPdo.TxPdo1] = new List<PdoMapping> { new(0x6000, 1, 32) };
            _configurator = new PdoConfiguratorViewModel(_device, new NotificationService(new EventAggregator()), null);
            _configurator.Initialize();
        }

        private TxPdoConfigurationViewModel TxPdo1 => _configurator.TxPdoConfigurationViewModels.Single();

        private AddToTxPdoButtonViewModel AddToTxPdo1 => _configurator.AddToTxPdoButtonViewModels.Single();

        public void Dispose() => _configurator.Dispose();

        [Fact]
        public void Objects_mapped_in_the_configurator_are_placed_behind_the_device_s_and_written_to_the_device()
        {
            Assert.Equal(new[] { ("Position", 0, 4) }, Grid());

            Add("Speed");
            Add("Status");
            Assert.Equal(new[] { ("Position", 0, 4), ("Speed", 4, 2), ("Status", 6, 1) }, Grid());
            Assert.True(TxPdo1.CanApplyMappings);
            TxPdo1.ApplyMappings().GetAwaiter().GetResult();

            Assert.Equal(new[] { (0x6000, 1, 32), (0x6001, 0, 16), (0x6002, 0, 8) },
                _device.Mappings[TxPdo.TxPdo1].Select(m => ((int)m.Index, (int)m.SubIndex, (int)m.BitLength)));
            Assert.False(TxPdo1.CanApplyMappings);
        }

        [Fact]
        public void An_object_that_does_not_fit_is_refused_a_removed_one_closes_the_gap_and_a_static_mapping_takes_none()
        {
            Add("Speed");
            Add("Status");
            Select("Speed");
            Assert.False(AddToTxPdo1.CanExecute);

            TxPdo1.MappingsViewModel.MappedItemViewModels[1].Remove();
            Assert.Equal(new[] { ("Position", 0, 4), ("Status", 4, 1) }, Grid());
            TxPdo1.RevertMappings();
            Assert.Equal(new[] { ("Position", 0, 4) }, Grid());

            _device.StaticMappings.Add(TxPdo.TxPdo1);
            TxPdo1.Initialize().GetAwaiter().GetResult();
            Select("Status");
            Assert.False(AddToTxPdo1.CanExecute);
        }

        private void Select(string name)
        {
            _configurator.SelectedMappingItem = _configurator.MappingItemViewModels.Single(i => i.Name == name);
        }

        private void Add(string name)
        {
            Select(name);
            AddToTxPdo1.Execute();
        }

        private IEnumerable<(string, int, int)> Grid()
        {
            return TxPdo1.MappingsViewModel.MappedItemViewModels.Select(i => (i.MappingItemViewModel.Name, i.Column, i.ColumnSpan)).ToList();
        }

        private static IDataItem Item(int index, byte subIndex, string name, int bitLength)
        {
            var item = new GenericDataItem(new IMetaData[]
            {
                new IdMetaData($"{index:X4}sub{subIndex}"), new IndexMetaData(index), new NameMetaData(name),
                new DataTypeMetaData(DataType.UInteger), new BitLengthMetaData(bitLength), new AccessMetaData(Access.ReadOnly)
            });
            item.RecordInfo = new RecordItemInfo(subIndex, 0, false);
            return item;
        }
    }
}
