/*
 * Builds and keeps the CANopen devices connected through it, at most one kept per node ID and
 * channel by the check at the start of ConnectDevice. ConnectDevice reads the node's identity by
 * SDO, picks a description by vendor ID and product code, and creates the node's services,
 * variables and signals. It then registers the device with the variable sync manager, starts a
 * heartbeat observer when the node produces a heartbeat, and raises DevicesChanged.
 * DisconnectDevice undoes these steps and raises DevicesChanged again, and ReconnectWithNewNodeId
 * runs the two in turn. The device list and the observer map are each guarded by a lock on the
 * collection itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Devices.CanOpen.Variables;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Connects CANopen devices at their node IDs on CAN channels and keeps them. A device is
/// identified by SDO (1000h, 1018h, 1008h, 100Ah) and matched with its description (EDS) by vendor
/// ID and product code; its variables and signals come from the description's objects. A device
/// that produces a heartbeat (1017h) is observed: when its heartbeat stops it is marked offline.
/// </summary>
public class CanOpenDeviceManager : ICanOpenDeviceManager
{
    private static readonly ILogger Logger = Logger<CanOpenDeviceManager>.Create();
    private readonly ICanOpenServiceFactory _serviceFactory;
    private readonly IEdsManager _edsManager;
    private readonly IEdsSelectionStrategy _edsSelectionStrategy;
    private readonly SensorVariableFactory _variableFactory;
    private readonly IEdsSignalsFactory _signalsFactory;
    private readonly IEnumerable<ICanOpenDeviceDiscriminator> _discriminators;
    private readonly IVariableSyncManager _variableSyncManager;
    /// <summary>
    /// The connected devices. Every read and write holds a lock on this list.
    /// </summary>
    private readonly List<CanOpenDevice> _devices = new();
    /// <summary>
    /// Only devices whose 1017h read gave a value above zero get an entry. A device without one
    /// reads as not observed and ignores SetOnlineObservationActive.
    /// </summary>
    private readonly Dictionary<ICanOpenDevice, CanOpenDeviceObserver> _observers = new();

    public CanOpenDeviceManager(ICanOpenServiceFactory serviceFactory, IEdsManager edsManager, IEdsSelectionStrategy edsSelectionStrategy,
        SensorVariableFactory variableFactory, IEdsSignalsFactory signalsFactory, IEnumerable<ICanOpenDeviceDiscriminator> discriminators,
        IVariableSyncManager variableSyncManager)
    {
        _serviceFactory = serviceFactory;
        _edsManager = edsManager;
        _edsSelectionStrategy = edsSelectionStrategy;
        _variableFactory = variableFactory;
        _signalsFactory = signalsFactory;
        _discriminators = discriminators;
        _variableSyncManager = variableSyncManager;
    }

    /// <summary>
    /// Raised outside the locks, on the thread that connected or disconnected the device.
    /// </summary>
    public event EventHandler<CanOpenDeviceChangedEventArgs> DevicesChanged;

    public IEnumerable<IDevice> GetDevicesByChannel(ICanChannel canChannel)
    {
        lock (_devices)
        {
            // A copy is returned, so callers can enumerate it after the lock is released.
            return _devices.Where(d => d.Channel == canChannel).ToList();
        }
    }

    /// <summary>
    /// A device already kept at this node ID and channel is returned without any bus traffic.
    /// Otherwise 1000h and 1018h sub-indices 1 and 2 must all answer; if one fails, the exception
    /// is logged and rethrown, and nothing is kept.
    /// </summary>
    public async Task<ICanOpenDevice> ConnectDevice(int nodeId, ICanChannel canChannel)
    {
        lock (_devices)
        {
            var connected = _devices.FirstOrDefault(d => d.Channel == canChannel && d.Configuration.NodeId == nodeId);
            if (connected != null)
            {
                return connected;
            }
        }

        var sdoService = _serviceFactory.CreateSdoService(canChannel, nodeId);
        uint deviceType, vendorId, productCode;
        try
        {
            deviceType = await ReadNumber(sdoService, 0x1000, 0).ConfigureAwait(false);
            vendorId = await ReadNumber(sdoService, 0x1018, 1).ConfigureAwait(false);
            productCode = await ReadNumber(sdoService, 0x1018, 2).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.Warning(e, $"No CANopen device answers at node ID {nodeId} on {canChannel.Name}.");
            throw;
        }

        // These objects are optional: a failed read gives 0 or null. A node without 1017h thus
        // gets heartBeatTime 0 and no observer, and one without 1018h sub-index 4 gets serial
        // number 0.
        var revisionNumber = await TryRead(() => ReadNumber(sdoService, 0x1018, 3)).ConfigureAwait(false);
        var serialNumber = await TryRead(() => ReadNumber(sdoService, 0x1018, 4)).ConfigureAwait(false);
        var deviceName = await TryRead(() => ReadText(sdoService, 0x1008)).ConfigureAwait(false);
        var softwareVersion = await TryRead(() => ReadText(sdoService, 0x100A)).ConfigureAwait(false);
        var heartBeatTime = await TryRead(() => ReadNumber(sdoService, 0x1017, 0)).ConfigureAwait(false);

        // When no description is selected (eds null), the node still connects, but with no
        // variables, signals, SRDO or LSS service.
        var eds = _edsSelectionStrategy.Select(_edsManager.GetEds(vendorId, productCode));
        // The first discriminator listing both the vendor ID and the product code identifies the
        // device further. With none, identification stays null.
        var discriminator = _discriminators.FirstOrDefault(d => d.VendorIds.Contains(vendorId) && d.ProductCodes.Contains(productCode));
        var identification = discriminator == null
            ? null
            : await discriminator.Identify(new DeviceInfo(vendorId, productCode, serialNumber, deviceName), sdoService).ConfigureAwait(false);

        var messageIdProvider = new CanOpenMessageIdProvider(sdoService, nodeId);
        // The identifiers are read before the EMCY, PDO and SYNC services are built on the
        // provider. An identifier the node lacks keeps its pre-defined default.
        await messageIdProvider.InitFromDevice().ConfigureAwait(false);
        var nmtService = _serviceFactory.CreateNmtService(canChannel, nodeId);
        var pdoService = _serviceFactory.CreatePdoService(canChannel, nodeId, messageIdProvider);
        ISrdoService srdoService = null;
        // Only a description containing 1301h leads to reading the safety configuration and
        // creating the SRDO service.
        if (eds?.ObjectDictionary.ContainsKey(0x1301) == true)
        {
            var safetyConfiguration = new CanOpenSafetyConfigurationProvider(sdoService);
            await safetyConfiguration.InitFromDevice().ConfigureAwait(false);
            srdoService = _serviceFactory.CreateSrdoService(canChannel, nodeId, nmtService, safetyConfiguration);
        }

        var variables = eds == null ? new List<ISensorVariable>() : _variableFactory.CreateVariables(eds, sdoService, nodeId);
        // Variables whose value is a list of variables stay out of the PDO configuration. Of the
        // rest, only the items the description marks PDO-mappable become mappable items.
        var plainVariables = variables.Where(v => v is not ISensorVariable<IEnumerable<ISensorVariable>>).ToList();
        var mappableItems = eds == null
            ? new List<IDataItem>()
            : plainVariables.Where(v => IsMappable(eds, v.Item)).Select(v => (IDataItem)v.Item).ToList();
        // The name falls back from 1008h to the description's product name, then to "Node n". With
        // a serial number other than 0, the unique ID is made of eight hex digits each for vendor,
        // product and serial: vendor 1Ah, product 2, serial 3 give
        // CANopen_0000001A_00000002_00000003. Otherwise it is made from the channel ID and the
        // node ID.
        var identity = new CanOpenDeviceIdentity(deviceName ?? eds?.DeviceInfo.ProductName ?? $"Node {nodeId}",
            serialNumber != 0 ? $"CANopen_{vendorId:X8}_{productCode:X8}_{serialNumber:X8}" : $"CANopen_{canChannel.Id}_{nodeId}",
            deviceType, vendorId, productCode, revisionNumber, serialNumber.ToString(), softwareVersion);
        var device = new CanOpenDevice(canChannel, identity, new CanOpenDeviceConfiguration(nodeId, canChannel.CurrentBaudRate), eds,
            identification, messageIdProvider, sdoService, nmtService, _serviceFactory.CreateEmcyService(canChannel, nodeId, messageIdProvider),
            pdoService, _serviceFactory.CreateSyncService(canChannel, messageIdProvider),
            eds?.DeviceInfo.LssSupported == true
                ? _serviceFactory.CreateLssService(canChannel, nmtService, new Lss.LssAddress(vendorId, productCode, revisionNumber, serialNumber))
                : null,
            srdoService, await DeviceStorageHandler.Create(sdoService).ConfigureAwait(false),
            _serviceFactory.CreatePdoConfigurationService(new PdoConfigVariables(plainVariables, mappableItems)), variables,
            eds == null ? Enumerable.Empty<ISignal>() : _signalsFactory.Create(eds, pdoService));

        try
        {
            // A failure here is only logged, and the device is kept without its PDO mappings read.
            await device.ReadPdoMappings().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.Warning(e, $"Could not read the PDO mappings of node {nodeId}.");
        }

        lock (_devices)
        {
            _devices.Add(device);
        }

        _variableSyncManager.RegisterSensor(device);
        // The timer interval is twice the value read from 1017h, e.g. 500 gives 1000. A node
        // sending on time therefore has a heartbeat within each interval.
        if (heartBeatTime > 0)
        {
            var observer = new CanOpenDeviceObserver(device, new Timer(2.0 * heartBeatTime));
            observer.DeviceOfflineDetected += (_, e) => ((CanOpenDevice)e.Device).MarkOffline();
            lock (_observers)
            {
                // The observer is stored before it starts, so the observation getter and setter
                // find it as soon as it runs.
                _observers[device] = observer;
            }

            observer.StartObserving();
        }

        DevicesChanged?.Invoke(this, new CanOpenDeviceChangedEventArgs(canChannel, device, CanOpenDeviceChangedEventArgs.CanOpenDeviceEvent.DeviceAdded));
        return device;
    }

    /// <summary>
    /// A device that is not in the list, never connected here or already removed, returns at once
    /// and raises no event. The observer is disposed before the device, so it can no longer mark
    /// the device offline.
    /// </summary>
    public Task DisconnectDevice(ICanOpenDevice device)
    {
        lock (_devices)
        {
            if (!_devices.Remove((CanOpenDevice)device))
            {
                return Task.CompletedTask;
            }
        }

        lock (_observers)
        {
            if (_observers.Remove(device, out var observer))
            {
                observer.Dispose();
            }
        }

        _variableSyncManager.DeregisterSensor(device);
        ((CanOpenDevice)device).Dispose();
        DevicesChanged?.Invoke(this, new CanOpenDeviceChangedEventArgs(((CanOpenDevice)device).Channel, device,
            CanOpenDeviceChangedEventArgs.CanOpenDeviceEvent.DeviceRemoved));
        return Task.CompletedTask;
    }

    /// <summary>
    /// The old device object is disposed, and ConnectDevice builds a new one at the new node ID.
    /// The new device is not returned, so callers find it through GetDevicesByChannel or
    /// DevicesChanged.
    /// </summary>
    public async Task ReconnectWithNewNodeId(ICanOpenDevice device, int newNodeId)
    {
        var channel = ((CanOpenDevice)device).Channel;
        await DisconnectDevice(device).ConfigureAwait(false);
        await ConnectDevice(newNodeId, channel).ConfigureAwait(false);
    }

    /// <summary>
    /// Observation is active for a device whose heartbeat is observed and has not been switched off.
    /// </summary>
    public bool GetOnlineObservationActive(ICanOpenDevice device)
    {
        lock (_observers)
        {
            return _observers.TryGetValue(device, out var observer) && observer.ObservationEnabled;
        }
    }

    /// <summary>
    /// Does nothing for a device without an observer.
    /// </summary>
    public void SetOnlineObservationActive(ICanOpenDevice device, bool active)
    {
        lock (_observers)
        {
            if (_observers.TryGetValue(device, out var observer))
            {
                observer.ObservationEnabled = active;
            }
        }
    }

    /// <summary>
    /// An object without sub-items takes its own PdoMapping flag; otherwise the sub-item with the
    /// item's sub-index must carry the flag. For example, with 6000h having sub-items 1 and 2 where
    /// only 1 is mappable, an item at 6000h sub-index 2 is not mappable. An index missing from the
    /// dictionary never is.
    /// </summary>
    private static bool IsMappable(IDeviceDescription eds, IDataItem item)
    {
        if (!eds.ObjectDictionary.TryGetValue(item.Index, out var edsObject))
        {
            return false;
        }

        var subIndex = item.GetSubIndex();
        return edsObject.Items.Count == 0 ? edsObject.PdoMapping : edsObject.Items.Any(i => i.SubIndex == subIndex && i.PdoMapping);
    }

    /// <summary>
    /// The bytes are converted as an unsigned integer and then cast to uint.
    /// </summary>
    private static async Task<uint> ReadNumber(ISdoService sdoService, int index, int subIndex) =>
        (uint)VariableDataConverter.BytesToUInteger(await sdoService.ReadIndexAsync(index, subIndex).ConfigureAwait(false));

    /// <summary>
    /// Trailing NUL characters are cut from the decoded UTF-8 text.
    /// </summary>
    private static async Task<string> ReadText(ISdoService sdoService, int index) =>
        Encoding.UTF8.GetString(await sdoService.ReadIndexAsync(index, 0).ConfigureAwait(false)).TrimEnd('\0');

    /// <summary>
    /// The value of an object the device may lack; the default when it does.
    /// </summary>
    private static async Task<T> TryRead<T>(Func<Task<T>> read)
    {
        try
        {
            return await read().ConfigureAwait(false);
        }
        catch (Exception)
        {
            return default;
        }
    }
}
