/*
 * Listens to the device manager and records each added device in the NodeHistoryConfiguration,
 * which is loaded once at construction. The whole configuration is written back after each change.
 * Other device events leave the history untouched. The configuration object itself serves as the
 * lock for both reading and updating the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services.ConnectionHistory;

namespace Ralrarex.Common.Devices.CanOpen.NodeHistory;

/// <summary>
/// The CANopen nodes connected so far: one entry per node ID and device name, with the baud rate
/// and time of its last connection. The entries are kept in the configuration and survive the run.
/// </summary>
public class NodeHistoryService : INodeHistoryService
{
    private readonly ICanOpenDeviceManager _deviceManager;
    private readonly IConfigurationService _configurationService;
    private readonly NodeHistoryConfiguration _configuration;

    public NodeHistoryService(ICanOpenDeviceManager deviceManager, IConfigurationService configurationService)
    {
        _deviceManager = deviceManager;
        _configurationService = configurationService;
        _configuration = configurationService.GetConfig<NodeHistoryConfiguration>();
        _deviceManager.DevicesChanged += DeviceManager_DevicesChanged;
    }

    public event EventHandler<ConnectionHistoryChangedEventArgs> HistoryChanged;

    public IEnumerable<NodeHistoryItem> HistoryItems
    {
        get
        {
            lock (_configuration)
            {
                // Returns a copy, so callers can enumerate it outside the lock.
                return _configuration.Items.ToList();
            }
        }
    }

    public void Dispose()
    {
        _deviceManager.DevicesChanged -= DeviceManager_DevicesChanged;
    }

    private void DeviceManager_DevicesChanged(object sender, CanOpenDeviceChangedEventArgs e)
    {
        if (e.Event != CanOpenDeviceChangedEventArgs.CanOpenDeviceEvent.DeviceAdded)
        {
            return;
        }

        var item = new NodeHistoryItem(DateTime.Now, e.Device.Configuration.NodeId, e.Device.Identity.Name, e.Device.Configuration.BaudRate);
        lock (_configuration)
        {
            // The previous entry with the same node ID and name is removed before the new one is
            // added, so the pair has one entry. A device that reconnects at node 5 with a new baud
            // rate replaces its old entry, and the new entry moves to the end of the list.
            _configuration.Items.RemoveAll(i => i.NodeId == item.NodeId && i.DeviceName == item.DeviceName);
            _configuration.Items.Add(item);
            // The configuration is saved inside the lock, so a concurrent addition cannot save the
            // list halfway through this change.
            _configurationService.SetConfig(_configuration);
        }

        // Raised after the save and outside the lock.
        HistoryChanged?.Invoke(this, new ConnectionHistoryChangedEventArgs());
    }
}
