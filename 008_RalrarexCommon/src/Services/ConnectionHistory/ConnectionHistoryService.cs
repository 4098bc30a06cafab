/*
 * Records a history entry each time the device manager reports a created device, and saves it at
 * once through the configuration service. The constructor subscribes and Dispose unsubscribes.
 * Between the two, every created connectable device with a unique id overwrites its own entry. The
 * configuration object is read once at construction and is the shared state:
 * ConnectionHistoryItems returns its dictionary, and writes lock on that object.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Services.Names;

namespace Ralrarex.Common.Services.ConnectionHistory;

/// <summary>
/// The devices connected so far, one entry per device (by its unique id) with its name, the full
/// type name of its factory, its connection parameters and when it was last connected. The entries
/// are kept in the configuration and survive the run.
/// </summary>
public class ConnectionHistoryService : IConnectionHistoryService
{
    private readonly IConfigurationService _configurationService;
    private readonly IDeviceManager _deviceManager;
    private readonly INameService _nameService;
    private readonly ConnectionHistoryConfiguration _configuration;

    public ConnectionHistoryService(IDeviceManager deviceManager, IConfigurationService configurationService, INameService nameService)
    {
        _deviceManager = deviceManager;
        _configurationService = configurationService;
        _nameService = nameService;
        _configuration = configurationService.GetConfig<ConnectionHistoryConfiguration>();
        _deviceManager.DeviceCreated += DeviceManager_DeviceCreated;
    }

    public event EventHandler<ConnectionHistoryChangedEventArgs> HistoryChanged;

    public Dictionary<string, ConnectionHistoryItem> ConnectionHistoryItems => _configuration.Items;

    public ConnectionHistoryItem GetHistoryItem(string key)
    {
        // A null key returns null rather than letting the dictionary lookup throw.
        return key != null && ConnectionHistoryItems.TryGetValue(key, out var item) ? item : null;
    }

    public void Dispose()
    {
        _deviceManager.DeviceCreated -= DeviceManager_DeviceCreated;
    }

    private void DeviceManager_DeviceCreated(object sender, DeviceCreatedEventArgs e)
    {
        if (!(e.Device is IConnectable device) || device.Identity?.UniqueId == null)
        {
            return;
        }

        var parameters = device.ConnectionParameters;
        // Uses the factory given with the event; if there is none, it falls back to the one
        // carried by IP address connection parameters.
        var factory = e.DeviceFactory ?? (parameters as IpAddressConnectionParameters)?.DeviceFactory;
        var key = device.Identity.UniqueId;
        lock (_configuration)
        {
            // The initializer runs before the entry is replaced, so GetHistoryItem still sees the
            // old entry. When neither source gives a factory, the previously stored factory name
            // is kept.
            _configuration.Items[key] = new ConnectionHistoryItem
            {
                DeviceName = _nameService?.GetName(device) ?? device.Identity.Name,
                DeviceUniqueName = key,
                DeviceFactoryName = factory?.GetType().FullName ?? GetHistoryItem(key)?.DeviceFactoryName,
                ConnectionParameters = parameters,
                TimeStamp = DateTime.Now
            };
            _configurationService.SetConfig(_configuration);
        }

        // Raised after the save and outside the lock, so handlers that read the history do not run
        // while the lock is held.
        HistoryChanged?.Invoke(this, new ConnectionHistoryChangedEventArgs());
    }
}
