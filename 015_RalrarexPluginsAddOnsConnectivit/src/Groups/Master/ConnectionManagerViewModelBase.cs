/*
 * Holds the connection state of the device shown in a group panel and drives its disconnect,
 * remove and reconnect actions. The shown device is the current item's model seen as IConnectable.
 * While the view model is active, it listens to that device's StateChanged event and reruns
 * Initialize on each change, so button text, visibility and enable flags follow the device state.
 * UpdateCurrentItem takes the handler off the old device before the base switches the item and
 * puts it on the new one afterwards. A DeviceRemoved subscription, held from construction until
 * Dispose, sends the item selector back to the connections overview when the shown device is
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Ralrarex.Visuals.UserControls.ViewModels;
using ArgumentNullException = System.ArgumentNullException;
using IDevice = Ralrarex.Common.Devices.IDevice;
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;

public abstract class ConnectionManagerViewModelBase : GroupContentViewModelBase
{
    /// <summary>
    /// Protected so derived view models can subscribe to the manager's events and hand it to their
    /// dialogs.
    /// </summary>
    protected readonly IDeviceManager _deviceManager;
    private readonly IItemSelectorNavigator _itemSelectorNavigator;
    private IDictionary<string, string> _connectionParameters;
    private bool _creationParametersVisible;
    private string _disconnectText;

    private bool _isDisconnectEnabled;
    private bool _isReconnectEnabled;
    private DeviceTypeViewModel _parameterView;
    /// <summary>
    /// Starts collapsed, so the reconnect control stays hidden until Initialize finds a device that
    /// is not online.
    /// </summary>
    private Visibility _reconnectVisibility = Visibility.Collapsed;

    protected ConnectionManagerViewModelBase(IDeviceManager deviceManager, IItemSelectorNavigator itemSelectorNavigator)
    {
        _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
        _itemSelectorNavigator = itemSelectorNavigator ?? throw new ArgumentNullException(nameof(itemSelectorNavigator));
        // Paired with the unsubscribe in Dispose; until then the manager's event holds a reference
        // to this view model.
        _deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;
    }

    public override int SortingIndex => 1;

    public bool CreationParametersVisible
    {
        get => _creationParametersVisible;
        set
        {
            _creationParametersVisible = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    /// Gets or sets the parameter view.
    /// </summary>
    public DeviceTypeViewModel ParameterView
    {
        get => _parameterView;
        set
        {
            _parameterView = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    /// Gets or sets the connection parameters.
    /// </summary>
    public IDictionary<string, string> ConnectionParameters
    {
        get => _connectionParameters;
        set => Set(ref _connectionParameters, value);
    }

    public string DisconnectText
    {
        get => _disconnectText;
        set => Set(ref _disconnectText, value);
    }

    public Visibility ReconnectVisibility
    {
        get => _reconnectVisibility;
        set => Set(ref _reconnectVisibility, value);
    }

    public bool IsReconnectEnabled
    {
        get => _isReconnectEnabled;
        set => Set(ref _isReconnectEnabled, value);
    }

    public bool IsDisconnectEnabled
    {
        get => _isDisconnectEnabled;
        set => Set(ref _isDisconnectEnabled, value);
    }

    /// <summary>
    /// Null when no item is selected or its model is not IConnectable, which is why every action
    /// checks it first. It is read afresh on each access, so it always follows CurrentItem.
    /// </summary>
    protected IConnectable Device => CurrentItem?.ItemModel as IConnectable;

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        // Order matters: DisconnectEvents finds the device through CurrentItem, so it must run
        // while CurrentItem still points at the old device.
        DisconnectEvents();
        base.UpdateCurrentItem(item);
        ConnectEvents();
        Initialize();
    }

    public async Task Disconnect()
    {
        if (Device == null)
        {
            return;
        }

        // Stops listening first, so state changes raised during the disconnect do not rerun
        // Initialize for this device.
        DisconnectEvents();
        await _deviceManager.Disconnect((IDevice)Device);
    }

    public async Task Reconnect()
    {
        if (Device == null)
        {
            return;
        }

        // Only a device that is not online is reconnected. Both buttons are disabled during the
        // await so neither can be triggered again while it runs, and Initialize then sets them
        // again from the new state.
        if (Device.State != DeviceState.Online)
        {
            IsReconnectEnabled = false;
            IsDisconnectEnabled = false;
            await _deviceManager.ReconnectDevice((IDevice)Device);
            Initialize();
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
    }

    protected override Task OnActivateAsync(CancellationToken cancellationToken)
    {
        ConnectEvents();
        Initialize();
        return Task.CompletedTask;
    }

    protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        DisconnectEvents();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Derives the UI state from Device. With no device, everything is cleared and hidden. An
    /// online device shows "Disconnect" and hides reconnect. Any other state shows "Remove" with
    /// reconnect visible and enabled. Disconnect is enabled in both device cases. Overrides must
    /// call this first.
    /// </summary>
    protected virtual void Initialize()
    {
        if (Device == null)
        {
            CreationParametersVisible = false;
            ReconnectVisibility = Visibility.Collapsed;
            IsReconnectEnabled = false;
            IsDisconnectEnabled = false;
            ConnectionParameters = null;
            return;
        }

        if (Device.State == DeviceState.Online)
        {
            DisconnectText = "Disconnect";
            ReconnectVisibility = Visibility.Collapsed;
        }
        else
        {
            DisconnectText = "Remove";
            ReconnectVisibility = Visibility.Visible;
            IsReconnectEnabled = true;
        }

        IsDisconnectEnabled = true;

        ConnectionParameters = Device.ConnectionParameters.GetParametersAsDictionary();
        ParameterView = new DeviceTypeViewModel(Device.ConnectionParameters);
        CreationParametersVisible = ParameterView?.CreationParametersVisible ?? false;
    }

    private void ConnectEvents()
    {
        // Removes the handler first, so being called from both UpdateCurrentItem and
        // OnActivateAsync never attaches it twice.
        DisconnectEvents();

        if (Device == null)
        {
            return;
        }

        Device.StateChanged += Master_StateChanged;
    }

    private void DisconnectEvents()
    {
        if (Device == null)
        {
            return;
        }

        Device.StateChanged -= Master_StateChanged;
    }

    private void Master_StateChanged(object sender, DeviceStateChangedEventArgs e)
    {
        // Every state change of the shown device rebuilds the panel state.
        Initialize();
    }

    private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
    {
        // Removals of other devices are ignored. The comparison between the two interface
        // references is by reference.
        if (e.Device is null || e.Device != Device)
        {
            return;
        }

        // Removing the shown device sends the selector back to the connections overview.
        _itemSelectorNavigator.NavigateTo(vm => vm is ManageConnectionsViewModel);
    }
}
