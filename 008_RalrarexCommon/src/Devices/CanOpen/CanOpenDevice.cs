/*
 * Gathers the services of one CANopen node and merges their events into one trace. The constructor
 * subscribes to each service: SDO, NMT, EMCY, SYNC and SRDO events and heartbeats go to the trace,
 * and a heartbeat also marks the device operational. A received PDO is traced and, when its
 * mapping is known, cut into bit fields that feed the signals of the mapped objects.
 * ReadPdoMappings must run before PDO values reach any signal. It runs again, after the message
 * IDs are refreshed, whenever the PDO configuration changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Devices.CanOpen.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A CANopen device connected at its node ID on a channel: its variables (the objects of its
/// description, by SDO), its signals (the objects its TX PDOs carry, as mapped), its services and
/// the trace of what they sent and received. It is operational while its heartbeat comes.
/// </summary>
public sealed class CanOpenDevice : ICanOpenDevice, IDisposable
{
    private static readonly ILogger Logger = Logger<CanOpenDevice>.Create();
    private readonly ICanOpenMessageIdProvider _messageIdProvider;
    private readonly IdentificationResult _identificationResult;
    private readonly List<ISignal> _signals;
    /// <summary>
    /// A plain subject keeps no history, so a subscriber sees only events raised after it
    /// subscribed. Dispose completes it.
    /// </summary>
    private readonly Subject<ICanOpenEvent> _serviceTrace = new();
    /// <summary>
    /// Empty until ReadPdoMappings runs, so PDOs are traced but not decoded until then. The field
    /// is replaced as a whole, never changed in place, so a PDO handler on another thread sees
    /// either the old set or the new one.
    /// </summary>
    private Dictionary<TxPdo, ICollection<PdoMapping>> _mappings = new();
    /// <summary>
    /// A device counts as operational before its first heartbeat arrives.
    /// </summary>
    private bool _isOperational = true;

    public CanOpenDevice(ICanChannel channel, CanOpenDeviceIdentity identity, CanOpenDeviceConfiguration configuration, IDeviceDescription eds,
        IdentificationResult identificationResult, ICanOpenMessageIdProvider messageIdProvider, ISdoService sdoService, INmtService nmtService,
        IEmcyService emcyService, IPdoService pdoService, ISyncService syncService, ILssService lssService, ISrdoService srdoService,
        DeviceStorageHandler storageHandler, IPdoConfigurationService pdoConfigurationService, IEnumerable<ISensorVariable> variables,
        IEnumerable<ISignal> signals)
    {
        Channel = channel;
        Identity = identity;
        Configuration = configuration;
        Eds = eds;
        _identificationResult = identificationResult;
        _messageIdProvider = messageIdProvider;
        SdoService = sdoService;
        NmtService = nmtService;
        EmcyService = emcyService;
        PdoService = pdoService;
        SyncService = syncService;
        LssService = lssService;
        SrdoService = srdoService;
        StorageHandler = storageHandler;
        PdoConfigurationService = pdoConfigurationService;
        Variables = variables.ToList();
        _signals = signals.ToList();

        // These lambdas cannot be detached again. The services themselves are disposed in Dispose.
        SdoService.SdoTransferFinished += (_, e) => _serviceTrace.OnNext(e.SdoEvent);
        NmtService.NmtEventOccurred += (_, e) => _serviceTrace.OnNext(e.NmtEvent);
        NmtService.HeartBeatReceived += NmtService_HeartBeatReceived;
        EmcyService.EmcyReceived += (_, e) => _serviceTrace.OnNext(e.EmcyMessage);
        SyncService.SyncSent += (_, e) => _serviceTrace.OnNext(e.Sync);
        PdoService.PdoReceived += PdoService_PdoReceived;
        // SrdoService may be null. Its events are then not traced, and Dispose skips it through
        // the null check there.
        if (SrdoService != null)
        {
            SrdoService.SrdoReceived += (_, e) => _serviceTrace.OnNext(e.Indication);
        }

        PdoConfigurationService.ConfigurationChanged += PdoConfigurationService_ConfigurationChanged;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public event EventHandler SensorDisposingEvent;

    public ICanChannel Channel { get; }
    public IIdentity Identity { get; }
    public ICanOpenDeviceConfiguration Configuration { get; }
    public IDeviceDescription Eds { get; }
    public ISdoService SdoService { get; }
    public INmtService NmtService { get; }
    public IEmcyService EmcyService { get; }
    public IPdoService PdoService { get; }
    public ISyncService SyncService { get; }
    public ILssService LssService { get; }
    public ISrdoService SrdoService { get; }
    public DeviceStorageHandler StorageHandler { get; }
    IDeviceStorageHandler ICanOpenDevice.StorageHandler => StorageHandler;
    public IPdoConfigurationService PdoConfigurationService { get; }
    public IObservable<ICanOpenEvent> ServiceTrace => _serviceTrace;
    public IEnumerable<ISensorVariable> Variables { get; }
    public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();
    public bool HasDescription => Eds != null;

    /// <summary>
    /// The tag an identification gave the device, which tells models of one vendor and product
    /// apart.
    /// </summary>
    public CanOpenDeviceTag? Tag => _identificationResult?.Tag;

    /// <summary>
    /// The version the identification found, else the software version (100Ah).
    /// </summary>
    public string FirmwareVersion => _identificationResult?.Version ?? ((CanOpenDeviceIdentity)Identity).SoftwareVersion;

    /// <summary>
    /// The identification's, else vendor ID and product code.
    /// </summary>
    public string CompatibilityId => _identificationResult?.CompatibilityId ??
                                     $"{((CanOpenDeviceIdentity)Identity).VendorId}_{((CanOpenDeviceIdentity)Identity).ProductCode}";

    /// <summary>
    /// False once the heartbeat was found lost, true again with the next heartbeat.
    /// </summary>
    public bool IsOperational
    {
        get => _isOperational;
        private set
        {
            // Repeated heartbeats therefore raise PropertyChanged only on the change from false
            // back to true.
            if (_isOperational == value)
            {
                return;
            }

            _isOperational = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOperational)));
        }
    }

    public IEnumerable<ISignal> GetSignals() => _signals;

    public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable => Variables.GetVariable<T>(variableId, subIndex);

    public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable => Variables.GetVariable<T>(variableIndex, subIndex);

    /// <summary>
    /// The heartbeat was lost.
    /// </summary>
    public void MarkOffline() => IsOperational = false;

    /// <summary>
    /// Reads the mappings of the TX PDOs, which tell each signal where the PDOs carry it.
    /// </summary>
    public async Task ReadPdoMappings()
    {
        var mappings = new Dictionary<TxPdo, ICollection<PdoMapping>>();
        // TX PDOs are read one after another. If one read throws, the exception leaves before
        // _mappings is replaced, so the old mappings stay on the device and its signals.
        foreach (var txPdo in PdoConfigurationService.GetSupportedTxPdos())
        {
            mappings[txPdo] = await PdoConfigurationService.ReadMappings(txPdo).ConfigureAwait(false);
        }

        _mappings = mappings;
        // All signals are cleared before the new mappings are added. A signal whose object is no
        // longer mapped ends up without a mapping.
        foreach (var signal in _signals.OfType<ICanOpenSignal>())
        {
            signal.ClearMappings();
        }

        // A mapping whose object has no variable, or whose variable has no CANopen signal, is
        // skipped.
        foreach (var mapping in mappings.Values.SelectMany(m => m))
        {
            (FindSignal(mapping) as ICanOpenSignal)?.AddMapping(mapping);
        }
    }

    public void Dispose()
    {
        // Raised first, while the services are still alive.
        SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
        PdoConfigurationService.ConfigurationChanged -= PdoConfigurationService_ConfigurationChanged;
        // SdoService is not in this list.
        foreach (var service in new IDisposable[] { NmtService, EmcyService, PdoService, SyncService, SrdoService, PdoConfigurationService })
        {
            service?.Dispose();
        }

        // Ends every trace subscription.
        _serviceTrace.OnCompleted();
    }

    /// <summary>
    /// The signal of the mapped object: the one with the id of the object's variable.
    /// </summary>
    private ISignal FindSignal(PdoMapping mapping)
    {
        // Variables whose value is a set of child variables are passed over, so only a variable
        // that holds a value can match the index and subindex.
        var variable = Variables.FirstOrDefault(v => v.Item.Index == mapping.Index && v.Item.GetSubIndex() == mapping.SubIndex &&
                                                     v is not ISensorVariable<IEnumerable<ISensorVariable>>);
        return variable == null ? null : _signals.FirstOrDefault(s => s.Id == variable.Id);
    }

    private void NmtService_HeartBeatReceived(object sender, HeartBeatReceivedEventArgs e)
    {
        // The heartbeat is traced first. IsOperational then changes, and raises PropertyChanged,
        // only after a MarkOffline.
        _serviceTrace.OnNext(e.HeartBeat);
        IsOperational = true;
    }

    /// <summary>
    /// Gives each mapped object of the PDO its bits (least significant first, in mapping order).
    /// </summary>
    private void PdoService_PdoReceived(object sender, PdoReceivedEventArgs e)
    {
        // Every PDO is traced, mapped or not.
        _serviceTrace.OnNext(e.Pdo);
        if (!_mappings.TryGetValue(e.Pdo.TxPdo, out var mappings))
        {
            return;
        }

        // BitArray numbers bits from the least significant bit of byte 0 upward. Example: data 34h
        // 12h with one 16-bit mapping gives 1234h; with two 8-bit mappings it gives 34h, then 12h.
        var bits = new System.Collections.BitArray(e.Pdo.Data);
        var offset = 0;
        foreach (var mapping in mappings)
        {
            // Decoding stops at the first mapping that does not fit. Example: a 2-byte PDO (16
            // bits) mapped as 8 and 16 bits decodes the 8-bit field; the second field would end at
            // bit 24, so it and all later fields are skipped.
            if (offset + mapping.BitLength > bits.Length)
            {
                break;
            }

            ulong raw = 0;
            for (var bit = 0; bit < mapping.BitLength; bit++)
            {
                raw |= bits[offset + bit] ? 1UL << bit : 0;
            }

            (FindSignal(mapping) as IObserver<Sample<ulong>>)?.OnNext(new Sample<ulong>(raw, e.Pdo.TimeStamp));
            // The offset also moves past a mapping that has no matching signal, so the later
            // fields keep their positions.
            offset += mapping.BitLength;
        }
    }

    /// <summary>
    /// This handler is async void, so every exception is caught and logged here. An exception that
    /// escaped could not be awaited by whoever raised the event.
    /// </summary>
    private async void PdoConfigurationService_ConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
    {
        try
        {
            // The message IDs are read from the device again before the mappings are read.
            await _messageIdProvider.InitFromDevice().ConfigureAwait(false);
            await ReadPdoMappings().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            Logger.Warning(exception, $"Could not read the PDO configuration of node {Configuration.NodeId} again.");
        }
    }
}
