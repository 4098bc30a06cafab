/*
 * Offers a disconnect-all action for the CAN channel selected in a J1939 document. Selecting a
 * channel item moves the DevicesChanged subscription from the previous channel manager to that
 * channel's manager. As a result, ButtonsEnabled, which is true while the channel has any device,
 * is re-raised whenever devices are added or removed. DisconnectAllDevices walks the manager's
 * device list and disconnects each device, and Dispose removes the last subscription.
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public class DisconnectAllViewModel : GroupContentViewModelBase
{
    private readonly IJ1939DeviceManager _j1939DeviceManager;
    private readonly INotificationService _notificationService;
    private IJ1939ChannelManager _j1939ChannelManager;

    public DisconnectAllViewModel(
        IJ1939DeviceManager j1939DeviceManager,
        ICoreServices coreServices)
    {
        _j1939DeviceManager = j1939DeviceManager;
        _notificationService = coreServices.NotificationService;
    }

    /// <summary>
    /// Reading this requires that a channel has been selected, because _j1939ChannelManager is
    /// assigned only in UpdateCurrentItem.
    /// </summary>
    public bool ButtonsEnabled => _j1939ChannelManager.GetDevices().Any();

    public override int SortingIndex => 4;
    public override string DisplayName => "Disconnect SAE J1939 devices";

    public override void Dispose()
    {
        base.Dispose();

        if (_j1939ChannelManager != null)
        {
            _j1939ChannelManager.DevicesChanged -= J1939ChannelManager_DevicesChanged;
        }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (doc is not J1939DocViewModel)
        {
            return false;
        }

        return true;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Items that are not CAN channels leave the current manager and its subscription in place.
        if (item.ItemModel is not ICanChannel selectedChannel)
        {
            return;
        }

        // The handler is removed before the manager is replaced, so reselecting the same channel
        // still leaves exactly one subscription, and an old manager stops raising into this view
        // model.
        if (_j1939ChannelManager != null)
        {
            _j1939ChannelManager.DevicesChanged -= J1939ChannelManager_DevicesChanged;
        }

        _j1939ChannelManager = _j1939DeviceManager.GetChannelManagerForChannel(selectedChannel);
        _j1939ChannelManager.DevicesChanged += J1939ChannelManager_DevicesChanged;

        NotifyOfPropertyChange(nameof(ButtonsEnabled));
        Refresh();
    }

    public void DisconnectAllDevices()
    {
        try
        {
            // The first disconnect that throws ends the loop, leaving the remaining devices
            // connected and producing a single warning.
            foreach (var sensor in _j1939ChannelManager.GetDevices())
            {
                _j1939ChannelManager.DisconnectDevice(sensor);
            }
        }
        catch (Exception)
        {
            _notificationService.NotifyWarning("Disconnect Failed", "Error while disconnecting SAEJ1939 device");
        }
        finally
        {
            // ButtonsEnabled is re-raised whether or not a disconnect failed.
            NotifyOfPropertyChange(nameof(ButtonsEnabled));
        }
    }

    private void J1939ChannelManager_DevicesChanged(object sender, J1939DeviceChangedEventArgs e)
    {
        NotifyOfPropertyChange(nameof(ButtonsEnabled));
    }
}
