/*
 * Tracks the J1939 devices on one CAN channel and connects or disconnects them as nodes claim
 * addresses. GoOnline builds the data link, transport and network management layers, starts a
 * background loop and asks every node to claim an address. Address-claimed events, observer
 * offline events and channel shutdown only queue requests in a DeviceConnectionHandler. The loop
 * drains that queue after each 100 ms wait, handling disconnects before connects. Connecting reads
 * the device identity, creates the device through the factory, registers it for variable sync and
 * starts an offline observer. GoOffline cancels the loop, drains any leftover disconnects and then
 * disposes the layers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.J1939.Protocol.DataLink;
using Ralrarex.Common.J1939.Protocol.NetworkManagement;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Common.J1939.Device;

public class J1939ChannelManager : IJ1939ChannelManager
{
    /// <summary>
    /// Active only between InitializeJ1939ProtocolStack and DisposeJ1939ProtocolStack; while
    /// Inactive, CheckAndNotifyIfProtocolStackIsInactive throws.
    /// </summary>
    private enum ProtocolStackState
    {
        Active,
        Inactive
    }

    /// <summary>
    /// Timer period for each device's offline observer.
    /// </summary>
    private const int ObservationIntervalMs = 2000;
    private static readonly ILogger Logger = global::Ralrarex.Common.Logging.Logger<J1939ChannelManager>.Create();
    /// <summary>
    /// Handlers queue connect and disconnect requests here; only the background loop and GoOffline
    /// dequeue and act on them.
    /// </summary>
    private readonly DeviceConnectionHandler _deviceConnectionHandler = new();

    /// <summary>
    /// Connected devices. Every access holds _lock, and readers get a copy through GetDevices.
    /// </summary>
    private readonly List<IJ1939Device> _devices = new();

    private readonly ICanChannel _channel;
    private readonly IJ1939DeviceFactory _deviceFactory;
    private readonly object _lock = new();
    /// <summary>
    /// Holds one observer per connected device so that disconnecting can unsubscribe and dispose
    /// it.
    /// </summary>
    private readonly ConcurrentDictionary<IJ1939Device, ICanDeviceObserver<J1939DeviceOfflineDetectedEventArgs>> _observers = new();
    private readonly IVariableSyncManager _variableSyncManager;
    private readonly INotificationService _notificationService;
    private CancellationTokenSource _cancellationTokenSource;
    private Task _connectTask;
    private DataLinkLayer _dataLink;
    private INetworkManagementService _networkManagement;
    /// <summary>
    /// The layers read this through lambdas, so they use whatever value GoOnline last stored.
    /// </summary>
    private byte _serviceToolAddress;
    private ITransportLayer _transport;
    private ProtocolStackState _protocolStackState = ProtocolStackState.Inactive;

    public J1939ChannelManager(ICanChannel channel, IJ1939DeviceFactory deviceFactory, IVariableSyncManager variableSyncManager, INotificationService notificationService)
    {
        _channel = channel;
        _channel.DeInitializing += CanChannel_DeInitializing;

        _deviceFactory = deviceFactory;
        _variableSyncManager = variableSyncManager;
        _notificationService = notificationService;
    }

    public event EventHandler<J1939DeviceChangedEventArgs> DevicesChanged;

    /// <summary>
    /// True from GoOnline until GoOffline finishes, whatever the protocol stack state.
    /// </summary>
    public bool IsOnline => _connectTask != null;

    /// <summary>
    /// The request is only queued and takes effect on the next loop pass. The cast throws if the
    /// identity is not a J1939DeviceIdentity.
    /// </summary>
    public void DisconnectDevice(IJ1939Device device)
    {
        var deviceName = ((J1939DeviceIdentity)device.Identity).DeviceName.Value;
        _deviceConnectionHandler.RequestDeviceDisconnect(deviceName, device.Configuration.Address);
    }

    /// <summary>
    /// Throws ProtocolNotInitializedException when offline, so the null check on the service only
    /// matters if the stack is torn down concurrently.
    /// </summary>
    public void CommandAddressToDevice(IJ1939Device j1939Device, byte address)
    {
        CheckAndNotifyIfProtocolStackIsInactive();
        var deviceName = ((J1939DeviceIdentity)j1939Device.Identity).DeviceName.Value;
        _networkManagement?.CommandAddressToDevice(deviceName, address);
    }

    /// <summary>
    /// Returns a copy, so callers can enumerate while the loop adds or removes devices.
    /// </summary>
    public IEnumerable<IJ1939Device> GetDevices()
    {
        IJ1939Device[] devices;
        lock (_lock)
        {
            devices = _devices.ToArray();
        }

        return devices;
    }

    /// <summary>
    /// Cancels the loop without awaiting it, then disposes the layers in the reverse of their
    /// creation order.
    /// </summary>
    public void Dispose()
    {
        _cancellationTokenSource?.Cancel();
        if (_networkManagement != null)
        {
            _networkManagement.DeviceAddressClaimed -= NetworkManagement_AddressClaimed;
        }

        _channel.DeInitializing -= CanChannel_DeInitializing;
        _networkManagement?.Dispose();
        _transport?.Dispose();
        _dataLink?.Dispose();
    }

    /// <summary>
    /// Requests address claims at the global address 255 so that every node answers, then calls
    /// SendAddressClaimed with 0.
    /// </summary>
    public void StartAddressArbitration()
    {
        CheckAndNotifyIfProtocolStackIsInactive();
        _networkManagement?.RequestAddressClaimedMessage(255);
        _networkManagement?.SendAddressClaimed(0);
    }

    /// <summary>
    /// Requires an earlier GoOnline, because the token source and task are used without null
    /// checks. Unsubscribing first stops new connects from being queued during shutdown.
    /// </summary>
    public async Task GoOffline()
    {
        if (_networkManagement != null)
        {
            _networkManagement.DeviceAddressClaimed -= NetworkManagement_AddressClaimed;
        }

        foreach (var device in GetDevices())
        {
            DisconnectDevice(device);
        }

        // Disconnects still queued when the loop ends are processed here before the stack is
        // disposed.
        _cancellationTokenSource.Cancel();
        // After cancellation the delay is cut short, but the loop still drains the queues once
        // before its condition ends it. The drain below then catches requests that arrived later.
        await _connectTask;
        foreach (var deviceToDisconnect in _deviceConnectionHandler.DequeueDevicesToDisconnect())
        {
            await DisconnectDeviceInternal(deviceToDisconnect.DeviceName);
        }

        _connectTask = null;
        DisposeJ1939ProtocolStack();
    }

    /// <summary>
    /// The address is stored before the layers read it. Arbitration starts only after the stack and
    /// loop exist, so replies are handled. The returned task is already complete while the loop
    /// keeps running.
    /// </summary>
    public Task GoOnline(byte serviceToolAddress)
    {
        _serviceToolAddress = serviceToolAddress;
        _cancellationTokenSource = new CancellationTokenSource();
        InitializeJ1939ProtocolStack();
        _connectTask = Task.Run(() => ConnectTask(_cancellationTokenSource.Token));
        StartAddressArbitration();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Shows a five-second warning, logs it and then throws, so the calling operation is aborted.
    /// </summary>
    private void CheckAndNotifyIfProtocolStackIsInactive()
    {
        if (_protocolStackState != ProtocolStackState.Inactive)
        {
            return;
        }

        _notificationService.NotifyWarning("SAE J1939 protocol not initialized", "SAE J1939 protocol not initialized, try to start SAE J1939 communication by pressing \"Connect\" to the SAE J1929 bus", new DisplayOptions(DisplayDuration.For5Seconds), null);
        Logger.Debug("SAE J1939 protocol not initialized, try to start SAE J1939 communication by pressing \"Connect\" to the SAE J1929 bus");
        throw new ProtocolNotInitializedException("SAE J1939 protocol not initialized, try to start SAE J1939 communication by pressing \"Connect\" to the SAE J1929 bus");
    }

    /// <summary>
    /// Each layer is built on the one below it, and the stack is marked Active only after the claim
    /// handler is attached.
    /// </summary>
    private void InitializeJ1939ProtocolStack()
    {
        _dataLink = new DataLinkLayer(_channel, () => _serviceToolAddress);
        _transport = new TransportLayer(_dataLink);
        _networkManagement = new NetworkManagementService(_transport, () => _serviceToolAddress);
        _networkManagement.DeviceAddressClaimed += NetworkManagement_AddressClaimed;
        _protocolStackState = ProtocolStackState.Active;
    }

    /// <summary>
    /// Clearing the references turns the null-conditional calls elsewhere into no-ops.
    /// </summary>
    private void DisposeJ1939ProtocolStack()
    {
        _networkManagement?.Dispose();
        _transport?.Dispose();
        _dataLink?.Dispose();
        _networkManagement = null;
        _transport = null;
        _dataLink = null;
        _protocolStackState = ProtocolStackState.Inactive;
    }
    
    /// <summary>
    /// Skips a node already connected under the same name and address; duplicates already waiting
    /// in the queue are not checked here.
    /// </summary>
    private void EnqueueDeviceForConnecting(byte address, ulong deviceName)
    {
        if (GetConnectedDevice(deviceName, address) != null)
        {
            return;
        }
        _deviceConnectionHandler.RequestDeviceConnect(deviceName, address);
    }    

    /// <summary>
    /// Another name claiming this address means the current holder lost it, so the first device
    /// found with that address but a different name is queued for removal.
    /// </summary>
    private void DisconnectOtherDeviceWithSameAddress(ulong deviceName, byte address)
    {
        var deviceToDisconnect = GetDevices().FirstOrDefault(d => d.Identity is J1939DeviceIdentity id && id.DeviceName.Value != deviceName && d.Configuration.Address == address);
        if (deviceToDisconnect != null)
        {
            var deviceToDisconnectName = deviceToDisconnect.Identity is J1939DeviceIdentity id ? id.DeviceName.Value : 0;
            Logger.Debug($"DisconnectOtherDeviceWithSameAddress: {deviceToDisconnectName:X8}  Address: {address:X2}");
            _deviceConnectionHandler.RequestDeviceDisconnect(deviceToDisconnectName, address);
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread until cancelled.
    /// </summary>
    private async Task ConnectTask(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                try
                {
                    // Cancellation only ends the wait early; the rest of this pass still runs.
                    await Task.Delay(100, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    // cancellationToken triggered
                }

                // Disconnects run first so a node that moved address has its old entry removed
                // before the new one is added. Removal matches by name only, so the reverse order
                // could remove the new entry.
                var devicesToDisconnect = _deviceConnectionHandler.DequeueDevicesToDisconnect();
                foreach (var deviceToDisconnect in devicesToDisconnect)
                {
                    await DisconnectDeviceInternal(deviceToDisconnect.DeviceName).ConfigureAwait(false);
                }

                var devicesToConnect = _deviceConnectionHandler.DequeueDevicesToConnect();
                foreach (var deviceToConnect in devicesToConnect)
                {
                    await ConnectDeviceInternal(deviceToConnect.Address, deviceToConnect.DeviceName).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the loop continues with the next pass.
                Logger.Error(e, "Error in connect task");
            }
        }
    }

    /// <summary>
    /// Matches both name and address, so the same node at a new address counts as not connected.
    /// </summary>
    private IJ1939Device GetConnectedDevice(ulong deviceName, byte address)
    {
        return GetDevices().FirstOrDefault(d =>
            d.Identity is J1939DeviceIdentity id && id.DeviceName.Value == deviceName && d.Configuration.Address == address);
    }

    /// <summary>
    /// Matches by name only and removes the first match. Unknown names do nothing.
    /// </summary>
    private async Task DisconnectDeviceInternal(ulong deviceName)
    {
        var device = GetDevices().FirstOrDefault(d =>
            d.Identity is J1939DeviceIdentity id && id.DeviceName.Value == deviceName);

        if (device == null)
        {
            return;
        }

        Logger.Debug($"DisconnectDevice Attempting to disconnect sensor with address 0x{device.Configuration.Address:X}");
        // Unsubscribing before disposal keeps the observer from queuing another disconnect for
        // this device.
        if (_observers.TryGetValue(device, out var observer))
        {
            observer.DeviceOfflineDetected -= Observer_DeviceOfflineDetected;
            observer.Dispose();
            _observers.TryRemove(device, out _);
        }

        _variableSyncManager.DeregisterSensor(device);

        lock (_lock)
        {
            _devices.Remove(device);
        }

        device.Dispose();
        // Listeners and the notification run on the thread pool, and the loop waits for them.
        await Task.Run(() =>
        {
            DevicesChanged?.Invoke(this, new J1939DeviceChangedEventArgs(_channel, device, J1939DeviceChangedEventArgs.J1939DeviceEvent.Removed));
            _notificationService.NotifyInfo("Device disconnected", $"Disconnecting SAE J1989 node with address 0x{device.Configuration.Address:X}", new DisplayOptions(DisplayDuration.For5Seconds), null);
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Failures at any step are logged and swallowed; a failure before the Add leaves nothing
    /// registered.
    /// </summary>
    private async Task ConnectDeviceInternal(byte address, ulong deviceName)
    {
        Logger.Debug($"ConnectDevice Attempting to connect sensor with address 0x{address:X}");
        try
        {
            CheckAndNotifyIfProtocolStackIsInactive();

            // A temporary application layer used only to read the identity.
            var applicationLayerForDeviceInfo = new ApplicationLayer(_transport, address);

            // The bus rate is always set to 250 kbit/s here.
            var configuration = new J1939DeviceConfiguration(address, BaudRate.BaudRate250);

            var identity = await J1939DeviceIdentityCreator.CreateDeviceIdentity(new DeviceInfo(new DeviceName(deviceName), address), applicationLayerForDeviceInfo).ConfigureAwait(false);

            var device = _deviceFactory.CreateDevice(_transport, identity, configuration);

            lock (_lock)
            {
                _devices.Add(device);
            }

            _variableSyncManager.RegisterSensor(device);

            // Offline detection queues a disconnect through Observer_DeviceOfflineDetected.
            var observer = new J1939DeviceObserver(device, _transport, new Timer(ObservationIntervalMs));
            observer.DeviceOfflineDetected += Observer_DeviceOfflineDetected;
            observer.StartObserving();
            _observers.TryAdd(device, observer);

            await Task.Run(() =>
            {
                DevicesChanged?.Invoke(this, new J1939DeviceChangedEventArgs(_channel, device, J1939DeviceChangedEventArgs.J1939DeviceEvent.Created));
                _notificationService.NotifyInfo($"Device (0x{device.Configuration.Address:X}) connected", $"SAE J1939 device with address 0x{device.Configuration.Address:X} added.", new DisplayOptions(DisplayDuration.For5Seconds), null);
            }).ConfigureAwait(false);

            applicationLayerForDeviceInfo.Dispose();
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error while connecting");
        }
    }

    /// <summary>
    /// Fires on the observer's timer, so it only queues the disconnect.
    /// </summary>
    private void Observer_DeviceOfflineDetected(object sender, J1939DeviceOfflineDetectedEventArgs e)
    {
        DisconnectDevice(e.J1939Device);
    }

    /// <summary>
    /// In J1939, 254 is the null address, so a claim for it means the node could not get an
    /// address.
    /// </summary>
    private void NetworkManagement_AddressClaimed(object sender, AddressClaimedEventArgs e)
    {
        if (e.Address == 254)
        {
            _notificationService.NotifyError("Cannot claim address received", $"Device 0x{e.DeviceName:X8} could not claim an address.", new DisplayOptions(DisplayDuration.For10Seconds), null);
            return;
        }

        Logger.Debug($"NetworkManagement_AddressClaimed: {e.DeviceName:X8}  Address: {e.Address:X2}\t PreviousAddress: {e.PreviousAddress:X2}");

        // A PreviousAddress other than 254 means the node moved. For example, if name N moves from
        // 0x80 to 0x81, a disconnect for N is queued, any other device at 0x81 is queued for
        // removal, and N is queued to connect at 0x81.
        if (e.PreviousAddress != 254)
        {
            _deviceConnectionHandler.RequestDeviceDisconnect(e.DeviceName, e.PreviousAddress);
        }

        DisconnectOtherDeviceWithSameAddress(e.DeviceName, e.Address);
        EnqueueDeviceForConnecting(e.Address, e.DeviceName);
    }

    /// <summary>
    /// The channel is going away: the handler detaches itself and queues disconnects, which take
    /// effect only while the loop is running.
    /// </summary>
    private void CanChannel_DeInitializing(object sender, EventArgs e)
    {
        if (sender is not ICanChannel channel)
        {
            return;
        }

        channel.DeInitializing -= CanChannel_DeInitializing;
        foreach (var device in GetDevices())
        {
            DisconnectDevice(device);
        }
    }
}
