/*
 * Keeps one channel manager per CAN channel and creates each one lazily on its first lookup. On
 * creation, the facade subscribes to that manager's DevicesChanged so its events are raised again
 * with this manager as sender. Device listing, owner lookup and disconnects are all passed on to
 * the channel managers.
 */
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;

namespace Ralrarex.Common.J1939.Device;

public class J1939DeviceManager : IJ1939DeviceManager, ICanDeviceManager
{
    public const byte DefaultServiceToolAddress = 0xF8;
    private readonly IJ1939DeviceFactory _deviceFactory;
    private readonly INotificationService? _notificationService;
    private readonly IVariableSyncManager _variableSyncManager;

    private readonly Dictionary<ICanChannel, IJ1939ChannelManager> _channelManagers =
        new Dictionary<ICanChannel, IJ1939ChannelManager>();

    public J1939DeviceManager(IJ1939DeviceFactory deviceFactory, IVariableSyncManager variableSyncManager, INotificationService? notificationService)
    {
        _deviceFactory = deviceFactory;
        _variableSyncManager = variableSyncManager;
        _notificationService = notificationService;
    }

    public event EventHandler<J1939DeviceChangedEventArgs>? DevicesChanged;

    /// <summary>
    /// Looking up an unseen channel creates and registers a channel manager for it as a side
    /// effect.
    /// </summary>
    public IEnumerable<IDevice> GetDevicesByChannel(ICanChannel canChannel)
    {
        var channelManager = GetChannelManagerForChannel(canChannel);
        return channelManager?.GetDevices() ?? Enumerable.Empty<IDevice>();
    }

    /// <summary>
    /// Each channel gets exactly one manager and one subscription, so every channel event is
    /// forwarded once.
    /// </summary>
    public IJ1939ChannelManager GetChannelManagerForChannel(ICanChannel channel)
    {
        if (_channelManagers.TryGetValue(channel, out var channelManager))
        {
            return channelManager;
        }

        channelManager = new J1939ChannelManager(channel, _deviceFactory, _variableSyncManager,
            _notificationService);
        _channelManagers.Add(channel, channelManager);
        channelManager.DevicesChanged += DeviceManager_DevicesChanged;
        return channelManager;
    }

    /// <summary>
    /// Scans the managers in dictionary order and returns the first whose device list contains the
    /// device, or null if none does.
    /// </summary>
    public IJ1939ChannelManager? GetChannelManagerForDevice(IJ1939Device j1939Device)
    {
        foreach (var (_, value) in _channelManagers)
        {
            if (value.GetDevices().Contains(j1939Device))
            {
                return value;
            }
        }

        return default;
    }

    /// <summary>
    /// The device is passed to every channel manager, not only the one that owns it.
    /// </summary>
    public void DisconnectDevice(IJ1939Device device)
    {
        foreach (var (_, channelManager) in _channelManagers)
        {
            channelManager.DisconnectDevice(device);
        }
    }

    /// <summary>
    /// The event is raised again with this manager as sender, so handlers cannot see which channel
    /// manager raised it.
    /// </summary>
    private void DeviceManager_DevicesChanged(object? sender, J1939DeviceChangedEventArgs e)
    {
        DevicesChanged?.Invoke(this, e);
    }
}
