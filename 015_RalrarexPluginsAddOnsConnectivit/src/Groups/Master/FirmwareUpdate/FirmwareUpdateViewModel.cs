/*
 * Shows a device's firmware version and offers a manual and an automatic firmware update through
 * the firmware update manager. The group appears only for updateable devices on the topology
 * diagram. When the item changes, it keeps the device, reads the version from the identity's
 * master info and asks the manager whether an update is available. CanAutoUpdateFirmware also
 * tells the host, through SetCollapsedState, to collapse the panel when no automatic update is
 * offered. Errors from either update run are shown in an error dialog instead of being rethrown.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using IDevice = Ralrarex.Common.Devices.IDevice;
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master.FirmwareUpdate;

public sealed class FirmwareUpdateViewModel : GroupContentViewModelBase, IDynamicCollapsible
{
    private readonly ICoreServices _coreServices;
    private readonly IFirmwareUpdateManager _firmwareUpdateManager;
    private readonly IItemSelectorNavigator _navigator;

    private string _automaticUpdateText;
    private bool _canAutoUpdateFirmware;
    private bool _canUpdateFirmware;
    private string _firmwareVersion;
    /// <summary>
    /// Last device seen; it is kept when a later item is not an IDevice, and it is passed to both
    /// update runs.
    /// </summary>
    private IDevice _master;

    public FirmwareUpdateViewModel(
        ICoreServices coreServices,
        IItemSelectorNavigator navigator,
        IFirmwareUpdateManager firmwareUpdateManager)
    {
        _coreServices = coreServices;
        _navigator = navigator;
        _firmwareUpdateManager = firmwareUpdateManager;
        SortingIndex = 10;
    }

    public override string DisplayName => "Firmware update";

    public string FirmwareVersion
    {
        get => _firmwareVersion;
        set => Set(ref _firmwareVersion, value);
    }

    public bool CanUpdateFirmware
    {
        get => _canUpdateFirmware;
        set => Set(ref _canUpdateFirmware, value);
    }

    public bool CanAutoUpdateFirmware
    {
        get => _canAutoUpdateFirmware;
        set
        {
            Set(ref _canAutoUpdateFirmware, value);
            // Collapsed exactly when no automatic update is offered. The callback is set from
            // outside and may be null, hence the null-conditional call.
            SetCollapsedState?.Invoke(!_canAutoUpdateFirmware);
        }
    }

    public string AutomaticUpdateText
    {
        get => _automaticUpdateText;
        set => Set(ref _automaticUpdateText, value);
    }

    public Action<bool> SetCollapsedState { get; set; }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Both checks must pass, an IDevice item and a topology diagram document, before the
        // manager is asked whether the device can be updated.
        if (item.ItemModel is not IDevice master)
        {
            return false;
        }

        if (doc is TopologyDiagramViewModel == false)
        {
            return false;
        }

        return _firmwareUpdateManager.IsDeviceUpdateable(master);
    }

    public async Task RunFirmwareUpgradeManual()
    {
        try
        {
            // Exceptions are shown by message in an error dialog. Unlike the automatic run, the
            // capability is not checked again afterwards.
            await _firmwareUpdateManager.UpdateFirmwareManual(_master);
        }
        catch (Exception ex)
        {
            var dialogVm = new DialogViewModel("Error", ex.Message);
            await _coreServices.WindowManager.ShowDialogAsync(dialogVm);
        }
    }

    public async Task RunFirmwareUpgradeAutomatic()
    {
        try
        {
            await _firmwareUpdateManager.UpdateFirmwareAutomatic(_master);
            // Runs only after a successful update, so the offered version and collapse state
            // reflect the new firmware.
            CheckFirmwareUpdateCapability(_master);
        }
        catch (Exception ex)
        {
            var dialogVm = new DialogViewModel("Error", ex.Message);
            await _coreServices.WindowManager.ShowDialogAsync(dialogVm);
        }
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        if (CurrentItem?.ItemModel is IDevice master)
        {
            _master = master;
        }

        // Only identities carrying master info update the version and capability; otherwise the
        // previous values stay.
        if (_master.Identity is IHaveMasterInfo masterInfo)
        {
            FirmwareVersion = masterInfo.MasterInfo?.Version;
            CheckFirmwareUpdateCapability(_master);
        }

        // Raises change notification for all properties, so the view rereads every binding.
        Refresh();
    }

    /// <summary>
    /// Example: an updateable device with UpdateAvailable true and UpdateVersion "2.1" gives
    /// CanAutoUpdateFirmware true and the text "Update to 2.1". A null result or UpdateAvailable
    /// false sets it to false. A device that cannot be updated leaves the auto-update values as
    /// they were.
    /// </summary>
    private void CheckFirmwareUpdateCapability(IDevice master)
    {
        CanUpdateFirmware = _firmwareUpdateManager.IsDeviceUpdateable(master);

        if (CanUpdateFirmware)
        {
            var masterFirmwareUpdateInfo = _firmwareUpdateManager.CheckForFirmwareUpdate(master);

            if (masterFirmwareUpdateInfo is { UpdateAvailable: true })
            {
                CanAutoUpdateFirmware = true;
                AutomaticUpdateText = "Update to " + masterFirmwareUpdateInfo.UpdateVersion;
                return;
            }

            CanAutoUpdateFirmware = false;
        }
    }
}
