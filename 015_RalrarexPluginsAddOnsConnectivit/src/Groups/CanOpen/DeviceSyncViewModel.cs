/*
 * Drives SYNC generation for the selected CANopen device. It can send one SYNC or start and stop
 * cyclic SYNC at an interval that IDataErrorInfo checks to be at least 10 ms. UpdateCurrentItem
 * takes the device's sync and PDO configuration services, moves the ConfigurationChanged
 * subscription to the new device, and refreshes both the hint and the button state. The hint
 * appears when no transmit PDO is triggered by SYNC. The group is visible only on tabs whose menu
 * tree type includes Communication.
 */
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class DeviceSyncViewModel : GroupContentViewModelBase, IDataErrorInfo, IDependOnSelectedTab
{
    /// <summary>
    /// Applied on each device switch; UpdateSyncState then replaces it with the service's own
    /// interval whenever that is non-zero.
    /// </summary>
    private const uint DefaultSyncInterval = 100;
    private uint _cyclicSyncInterval;
    private IPdoConfigurationService? _pdoConfigurationService;
    private bool _showPdoSyncConfigurationHint;
    private ISyncService? _syncService;
    private string _toggleSyncButtonText = null!;

    public override string DisplayName => "Sync Generation";
    public override int SortingIndex => 6;

    public string ToggleSyncButtonText
    {
        get => _toggleSyncButtonText;
        set => Set(ref _toggleSyncButtonText, value);
    }

    public uint CyclicSyncInterval
    {
        get => _cyclicSyncInterval;
        set
        {
            // CanStartCyclicSync is derived from this value, so its notification is raised as
            // well.
            Set(ref _cyclicSyncInterval, value);
            NotifyOfPropertyChange(nameof(CanStartCyclicSync));
        }
    }

    public bool IsCyclicSyncActive => _syncService?.IsActive ?? false;
    
    /// <summary>
    /// True exactly when the interval passes validation, that is, when it is 10 ms or more.
    /// </summary>
    public bool CanStartCyclicSync => GetErrors(nameof(CyclicSyncInterval)) == null;
    /// <summary>
    /// IDataErrorInfo lookup: returns an error message for the named property, or null when it is
    /// valid.
    /// </summary>
    public string? this[string columnName] => GetErrors(columnName);
    public string? Error { get; }

    public bool ShowPdoSyncConfigurationHint
    {
        get => _showPdoSyncConfigurationHint;
        set => Set(ref _showPdoSyncConfigurationHint, value);
    }

    public void SetTab(ITabItem tab)
    {
        // HasFlag also accepts combined menu tree types that include Communication.
        IsVisible = tab is IHaveMenuTreeType hasMenuTreeType &&
                    hasMenuTreeType.MenuTreeType.HasFlag(MenuTreeType.Communication);
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is CanOpenTableViewModel || (doc is SensorGenericViewModel && item.ItemModel is ICanOpenDevice);
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Detach from the previous device's PDO configuration before attaching to the new one.
        if (_pdoConfigurationService != null)
            _pdoConfigurationService.ConfigurationChanged -= PdoConfigurationService_ConfigurationChanged;

        if (item.ItemModel is CanOpenDevice device && device.SyncService != null)
        {
            CyclicSyncInterval = DefaultSyncInterval;
            _syncService = device.SyncService;
            _pdoConfigurationService = device.PdoConfigurationService;
            if (_pdoConfigurationService != null)
                _pdoConfigurationService.ConfigurationChanged += PdoConfigurationService_ConfigurationChanged;

            UpdateSyncConfigurationHint(_pdoConfigurationService);
            UpdateSyncState();
        }
        else
        {
            _syncService = null;
        }
    }

    public void SendSingleSync()
    {
        _syncService?.SendSingleSync();
    }

    public void ToggleSyncActive()
    {
        if (_syncService is null)
            return;

        if (_syncService.IsActive)
        {
            _syncService.StopCyclicSync();
        }
        else
        {
            _syncService.StartCyclicSync(CyclicSyncInterval);
        }
        // Refreshes the button text and the active flag after either a start or a stop.
        UpdateSyncState();
    }

    private void PdoConfigurationService_ConfigurationChanged(object? sender, EventArgs e)
    {
        UpdateSyncConfigurationHint(_pdoConfigurationService);
    }

    private void UpdateSyncConfigurationHint(IPdoConfigurationService? pdoConfigurationService)
    {
        // Both callers pass this same field, so the null check also covers the parameter used
        // below.
        if (_pdoConfigurationService == null)
            return;

        // Reads each transmit PDO's communication settings synchronously by blocking on
        // AsyncContext.Run. Any stops at the first PDO triggered by SYNC, so the PDOs after it are
        // not read.
        var isAnyPdoConfiguredToSync = pdoConfigurationService!.GetSupportedTxPdos()
            .Select(txPdo => AsyncContext.Run(() => pdoConfigurationService.ReadSettings(txPdo)))
            .Any(communicationSettings => communicationSettings.IsTriggeredBySync());

        // For example, a device that reports no transmit PDOs gives false from Any, and the hint
        // is shown.
        ShowPdoSyncConfigurationHint = !isAnyPdoConfiguredToSync;
    }

    private string? GetErrors(string columnName)
    {
        if (columnName == nameof(CyclicSyncInterval))
        {
            if (CyclicSyncInterval < 10)
                return "Interval < 10 ms not supported.";
        }
        return null;
    }

    private void UpdateSyncState()
    {
        if (_syncService is null)
            return;
        ToggleSyncButtonText = _syncService.IsActive ? "Stop cyclic SYNC" : "Start cyclic SYNC";
        // An interval of zero from the service is treated as unset, and 100 ms is shown instead.
        CyclicSyncInterval = _syncService.CyclicSyncIntervalMs != 0u ? _syncService.CyclicSyncIntervalMs : 100;
        // IsCyclicSyncActive is computed from the service, so it has to be notified explicitly.
        NotifyOfPropertyChange(nameof(IsCyclicSyncActive));
    }
}
