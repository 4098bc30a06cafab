/*
 * Each public operation finds the variables it needs through PdoConfigVariables.Get and accesses
 * them synchronously on a worker task through Read and Write. A variable error state becomes an
 * InvalidOperationException, which stops the remaining steps. A PDO counts as supported only when
 * both its COB-ID variable and its mapping count variable exist. Writes raise
 * ConfigurationChanging before the first device access and raise ConfigurationChanged, naming the
 * PDO's settings or mappings item, after the last one; a failure in between raises no
 * ConfigurationChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Reads and writes the TX PDO configuration through the device's variables (CiA 301): the
/// communication parameters of TX PDO n at 1800h + n - 1 (COB-ID at sub-index 1, bit 31 set while
/// the PDO is not valid; transmission type at 2; event timer at 5) and its mapping at 1A00h + n - 1
/// (the number of entries at 0, each entry index &lt;&lt; 16 | sub-index &lt;&lt; 8 | bit length).
/// A mapping is written while the PDO is not valid: number of entries 0, the entries, their number.
/// Storing the communication objects writes "save" to 1010h sub-index 2.
/// </summary>
public class PdoConfigurationService : IPdoConfigurationService
{
    private const ulong InvalidBit = 0x80000000;
    /// <summary>
    /// The bytes of "save" read as a little-endian 32-bit number, with 's' (0x73) in the lowest
    /// byte.
    /// </summary>
    private const ulong Save = 0x65766173;
    private readonly PdoConfigVariables _variables;

    public PdoConfigurationService(PdoConfigVariables variables)
    {
        _variables = variables;
    }

    public event EventHandler ConfigurationChanging;

    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    public IEnumerable<TxPdo> GetSupportedTxPdos()
    {
        // TxPdo values are taken as PDO numbers starting at 1, as the index helpers expect.
        return Enum.GetValues<TxPdo>().Where(t => CobId(t) != null && _variables.Get(MappingIndex(t), 0) != null).ToList();
    }

    public int GetNumberOfSupportedMappings(TxPdo txPdo)
    {
        // Counts the mapping sub-indices 1 to 64 that have a variable, without reading the device.
        // A gap does not stop the count.
        return Enumerable.Range(1, 64).Count(sub => _variables.Get(MappingIndex(txPdo), sub) != null);
    }

    public IEnumerable<IDataItem> GetMappableItems() => _variables.MappableItems;

    /// <summary>
    /// A missing mapping count variable also counts as static.
    /// </summary>
    public bool IsStaticPdoMapping(TxPdo txPdo) => _variables.Get(MappingIndex(txPdo), 0)?.IsWritable != true;

    public Task<PdoCommunicationSettings> ReadSettings(TxPdo txPdo)
    {
        return Task.Run(() =>
        {
            // Example: a COB-ID of 0x80000181 gives Valid false and CanId 0x181.
            var cobId = Read(CobId(txPdo));
            var transmissionType = _variables.Get(CommunicationIndex(txPdo), 2);
            // A missing transmission type or event timer reads as 0 and as not writable.
            var eventTimer = _variables.Get(CommunicationIndex(txPdo), 5);
            return new PdoCommunicationSettings
            {
                Valid = (cobId & InvalidBit) == 0,
                CanId = (ushort)(cobId & 0x7FF),
                TransmissionType = (PdoTransmissionType)(transmissionType == null ? 0 : Read(transmissionType)),
                EventTimer = eventTimer == null ? 0 : Read(eventTimer),
                CobIdIsWritable = CobId(txPdo).IsWritable,
                TransmissionTypeIsWritable = transmissionType?.IsWritable == true,
                EventTimerIsWritable = eventTimer?.IsWritable == true,
            };
        });
    }

    public Task WriteSettings(TxPdo txPdo, PdoCommunicationSettings pdoCommunicationSettings)
    {
        return Task.Run(() =>
        {
            ConfigurationChanging?.Invoke(this, EventArgs.Empty);
            var settings = pdoCommunicationSettings;
            var cobId = CobId(txPdo);
            var current = Read(cobId);
            // Bits other than bit 31 and the low 11 are kept from the device. For example, current
            // 0x00000181 with CanId 0x182 and Valid true gives wanted 0x00000182.
            var wanted = (current & ~(InvalidBit | 0x7FFUL)) | settings.CanId | (settings.Valid ? 0 : InvalidBit);
            if (settings.CobIdIsWritable && wanted != current)
            {
                // Before the identifier of a valid PDO changes, the PDO is made invalid, so the
                // identifier changes only while the PDO is not valid. In the example, 0x80000181
                // is written before 0x00000182.
                if ((current & 0x7FF) != settings.CanId && (current & InvalidBit) == 0)
                {
                    Write(cobId, current | InvalidBit);
                }

                Write(cobId, wanted);
            }

            // The writable flags of the passed settings, as ReadSettings filled them, decide which
            // fields are written.
            if (settings.TransmissionTypeIsWritable)
            {
                Write(_variables.Get(CommunicationIndex(txPdo), 2), (ulong)settings.TransmissionType);
            }

            if (settings.EventTimerIsWritable)
            {
                Write(_variables.Get(CommunicationIndex(txPdo), 5), settings.EventTimer);
            }

            ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(new[] { txPdo.ToSettingsConfigItem() }));
        });
    }

    public Task<ICollection<PdoMapping>> ReadMappings(TxPdo txPdo)
    {
        return Task.Run<ICollection<PdoMapping>>(() =>
        {
            // The number of entries is read from the device, and then each sub-index from 1 up to
            // it. An entry of 0x60000108 gives index 0x6000, sub-index 1 and 8 bits.
            var count = Read(_variables.Get(MappingIndex(txPdo), 0));
            return Enumerable.Range(1, (int)count)
                .Select(sub => Read(_variables.Get(MappingIndex(txPdo), sub)))
                .Select(entry => new PdoMapping((ushort)(entry >> 16), (byte)(entry >> 8), (byte)entry))
                .ToList();
        });
    }

    public Task WriteMappings(TxPdo txPdo, ICollection<IDataItem> items, bool triggerSaveCommunicationObjects = false)
    {
        return Task.Run(() =>
        {
            ConfigurationChanging?.Invoke(this, EventArgs.Empty);
            var cobId = CobId(txPdo);
            var current = Read(cobId);
            // The PDO is made invalid before any mapping entry is touched.
            Write(cobId, current | InvalidBit);
            var count = _variables.Get(MappingIndex(txPdo), 0);
            // The count is set to 0 before the entries are written and set to their number
            // afterwards. Entries beyond the new count stay as they were.
            Write(count, 0);
            var sub = 1;
            foreach (var item in items)
            {
                // Example: an item at 6000h sub-index 1 with 8 bits is written as 0x60000108.
                Write(_variables.Get(MappingIndex(txPdo), sub++), (ulong)item.Index << 16 | (ulong)item.GetSubIndex() << 8 | (byte)item.BitLength);
            }

            Write(count, (ulong)items.Count);
            // Restores the COB-ID read at the start, so a PDO that was valid becomes valid again
            // and an invalid one stays invalid.
            Write(cobId, current);
            // Without a variable for 1010h sub-index 2, the store is skipped silently.
            if (triggerSaveCommunicationObjects && _variables.Get(0x1010, 2) is { } store)
            {
                Write(store, Save);
            }

            ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(new[] { txPdo.ToMappingsConfigItem() }));
        });
    }

    public void Dispose()
    {
    }

    private static int CommunicationIndex(TxPdo txPdo) => 0x1800 + (int)txPdo - 1;

    private static int MappingIndex(TxPdo txPdo) => 0x1A00 + (int)txPdo - 1;

    private ISensorVariable<ulong?> CobId(TxPdo txPdo) => _variables.Get(CommunicationIndex(txPdo), 1);

    private static ulong Read(ISensorVariable<ulong?> variable)
    {
        variable.ReadFromDevice();
        ThrowOnError(variable);
        // A variable that reads back null counts as 0.
        return variable.Value ?? 0;
    }

    private static void Write(ISensorVariable<ulong?> variable, ulong value)
    {
        variable.Value = value;
        variable.WriteToDevice();
        ThrowOnError(variable);
    }

    private static void ThrowOnError(ISensorVariable variable)
    {
        // Checked after every access, so the first failing read or write ends the operation.
        if (variable.State is IVariableErrorState error)
        {
            throw new InvalidOperationException($"{variable.Id}: {error.ErrorText}", error.Error);
        }
    }
}
