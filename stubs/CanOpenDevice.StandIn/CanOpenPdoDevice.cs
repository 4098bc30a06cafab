// Stands in for a CANopen device, and for the CANopen stack that configures its PDOs over SDO
// (neither stands in the tree), as the program's PDO configuration service sees it: per TX PDO the
// communication settings (COB-ID valid flag and CAN ID, transmission type, event timer) and the
// mapping entries it holds, the objects it can map and the mapping entries each PDO has. Writing
// settings or mappings stores them and reports the changed items, as the service does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace CanOpenDevice.StandIn
{
    public class CanOpenPdoDevice : IPdoConfigurationService
    {
        public event EventHandler ConfigurationChanging;

        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        public Dictionary<TxPdo, PdoCommunicationSettings> Settings { get; } = new();

        public Dictionary<TxPdo, List<PdoMapping>> Mappings { get; } = new();

        public List<IDataItem> MappableItems { get; } = new();

        public HashSet<TxPdo> StaticMappings { get; } = new();

        public int MappingEntries { get; set; }

        public IEnumerable<TxPdo> GetSupportedTxPdos() => Settings.Keys.OrderBy(t => t);

        public int GetNumberOfSupportedMappings(TxPdo txPdo) => MappingEntries;

        public IEnumerable<IDataItem> GetMappableItems() => MappableItems;

        public bool IsStaticPdoMapping(TxPdo txPdo) => StaticMappings.Contains(txPdo);

        public Task<PdoCommunicationSettings> ReadSettings(TxPdo txPdo) => Task.FromResult(Settings[txPdo].Clone());

        public Task WriteSettings(TxPdo txPdo, PdoCommunicationSettings pdoCommunicationSettings)
        {
            ConfigurationChanging?.Invoke(this, EventArgs.Empty);
            Settings[txPdo] = pdoCommunicationSettings.Clone();
            ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(new[] { txPdo.ToSettingsConfigItem() }));
            return Task.CompletedTask;
        }

        public Task<ICollection<PdoMapping>> ReadMappings(TxPdo txPdo)
        {
            var mappings = Mappings.TryGetValue(txPdo, out var held) ? held : new List<PdoMapping>();
            return Task.FromResult<ICollection<PdoMapping>>(mappings.ToList());
        }

        public Task WriteMappings(TxPdo txPdo, ICollection<IDataItem> items, bool triggerSaveCommunicationObjects = false)
        {
            ConfigurationChanging?.Invoke(this, EventArgs.Empty);
            Mappings[txPdo] = items.Select(i => new PdoMapping((ushort)i.Index, i.GetSubIndex(), (byte)i.BitLength)).ToList();
            ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(new[] { txPdo.ToMappingsConfigItem() }));
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}
