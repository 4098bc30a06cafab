/*
 * Shows the IODD of the selected IO-Link sensor and lets the user fetch a missing one or update an
 * installed one from a backend service. UpdateCurrentItem stores the sensor, copies its IODD into
 * Iodd and refreshes, and every display property is then derived from Iodd when it is read.
 * SearchIodd downloads and imports a file for a sensor that has none. UpdateIodd searches the
 * available versions, picks the highest one newer than the installed file, then downloads and
 * imports it. Both commands keep the sensor they started with, and progress and errors go to the
 * notification service and to dialogs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Ralrarex.Backend.Client;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.IoddTable;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public sealed class IoddDataViewModel : GroupContentViewModelBase
{
    private readonly IIoddClient _ioddClient;
    private readonly IIoddManager _ioddManager;
    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;
    
    /// <summary>
    /// The sensor of the current item, or null when the item is not an IO-Link sensor; the async
    /// commands copy it before awaiting.
    /// </summary>
    private IIoLinkSensor? _ioLinkSensor;

    public IoddDataViewModel(IIoddManager ioddManager, IIoddClient ioddClient, IWindowManager windowManager, INotificationService notificationService)
    {
        _ioddManager = ioddManager;
        _ioddClient = ioddClient;
        _windowManager = windowManager;
        _notificationService = notificationService;
        
        SortingIndex = 1;
    }

    public override string DisplayName => "IODD Info";
    
    public Iodd? Iodd { get; private set; }
    
    public BitmapImage? VendorLogo => Iodd?.VendorLogo;
    
    /// <summary>
    /// Looks up the device variant whose ProductId matches the sensor's; when no variant matches, a
    /// null symbol is passed to ReadAssetValue.
    /// </summary>
    public BitmapImage? ProductLogo => Iodd?.ReadAssetValue(Iodd.DeviceVariants.FirstOrDefault(v => v.ProductId == _ioLinkSensor?.ProductId)?.DeviceSymbol);
    
    public BitmapImage? FamilyLogo => Iodd?.FirstDeviceIcon;
    
    public bool IoddAvailable => Iodd != null;
    
    public bool IoddNotAvailable => Iodd == null;
    
    public string? VendorUrl
    {
        get
        {
            // Falls back to an empty string, so the URL is never null despite the nullable type.
            return Iodd?.VendorUrl ?? string.Empty;
        }
    }
    
    public string? VendorId => Iodd?.VendorId.ToString();
    
    public string? VendorName => Iodd?.VendorName;

    public string? VendorText => Iodd?.VendorText;
    
    public string? DeviceId => Iodd?.DeviceId.ToString();

    public string? DeviceName => Iodd?.DeviceName;

    public string? DeviceFamily => Iodd?.DeviceFamily;

    public string? Version => Iodd?.DocumentVersion;
    
    public string? IoLinkVersion => Iodd?.IoLinkVersion.GetDescription();
    
    public string? ReleaseDate => Iodd?.ReleaseDate.ToShortDateString();

    /// <summary>
    /// True only when an IODD is loaded and its CRC check failed; with no IODD loaded it is false.
    /// </summary>
    public bool IsInvalid => Iodd?.IsCrcValid == false;
    
    /// <summary>
    /// Update is offered only for a sensor that already has an IODD; search is offered in every
    /// other case, including when no sensor is selected.
    /// </summary>
    public bool CanUpdateIodd => _ioLinkSensor is { HasIodd: true };

    public bool CanSearchIodd => !CanUpdateIodd;

    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc)
    {
        // Depends only on the document type; the item is ignored.
        return doc is SensorConnectionTopologyDocViewModel or IoddTableViewModel;
    }

    public override object? GetView(object? context = null)
    {
        return null;
    }
    
    public override void UpdateCurrentItem(IItemModelContainer? item)
    {
        base.UpdateCurrentItem(item);
        
        // Any other item, including null, clears the sensor, so the properties fall back to their
        // empty values.
        if (item?.ItemModel is IIoLinkSensor ioLinkSensor)
        {
            _ioLinkSensor = ioLinkSensor;
        }
        else
        {
            _ioLinkSensor = null;
        }

        UpdateInternal();
        // Refresh re-raises change notification for the bound properties, which are all computed
        // from Iodd and the sensor.
        Refresh();
    }

    /// <summary>
    /// Being async void, this cannot be awaited by its caller, so every failure inside the try is
    /// reported here rather than rethrown.
    /// </summary>
    public async void SearchIodd()
    {
        // A sensor without an IoLinkSensorIdentity has no vendor and device ID to search with, so
        // nothing happens.
        if (_ioLinkSensor?.Identity is not IoLinkSensorIdentity identity)
        {
            return;
        }
        
        // Snapshot of the selected sensor, because the selection may change while the download is
        // awaited.
        var ioLinkSensor = _ioLinkSensor;
        var task = _ioddClient.DownloadIodd(identity.VendorId, identity.DeviceId);

        _notificationService.Notify(task, new TaskOptions("Searching IODD...", $"Vendor-ID: {identity.VendorId}\nDevice-ID: {identity.DeviceId}"), new DisplayOptions(false));
        
        try
        {
            // A null download result is turned into an exception so it is reported through the
            // generic error branch.
            var iodd = await task ?? throw new InvalidOperationException("Unknown error while downloading IODD.");
            _ioddManager.ImportIodd(iodd.FullName, true, true);
            _notificationService.NotifyInfo("IODD added", $"Vendor-ID: {identity.VendorId}\nDevice-ID: {identity.DeviceId}");
        }
        catch (Exception e)
        {
            // A 404 from the backend means there is no file for this vendor and device ID pair, so
            // the user also gets a dialog; other failures only raise a notification carrying the
            // message.
            if (e is BackendException { StatusCode: System.Net.HttpStatusCode.NotFound })
            {
                _notificationService.NotifyError("IODD not found", $"Vendor-ID: {identity.VendorId}\nDevice-ID: {identity.DeviceId}");
                
                var dialogModel = new DialogViewModel("No IODD found", $"No IODD found for vendor ID {identity.VendorId} and device ID {identity.DeviceId}");
                await _windowManager.ShowDialogAsync(dialogModel);
            }
            else
            {
                _notificationService.NotifyError("Error while downloading IODD", $"Vendor-ID: {identity.VendorId}\nDevice-ID: {identity.DeviceId}\n{e.Message}");
            }
        }

        // This runs after both success and failure, so the shown file is refreshed whenever the
        // sensor, if still selected, now reports one. It is never cleared here, so a failed search keeps whatever was
        // shown before.
        if (ioLinkSensor == _ioLinkSensor && ioLinkSensor.HasIodd) Iodd = ioLinkSensor.IoddExt.Iodd; 
        
        // Runs after success and failure alike.
        Refresh();
    }

    /// <summary>
    /// Unlike SearchIodd, this returns a Task and reports its outcome through dialogs; it does not
    /// change Iodd, and the success dialog asks for a reconnect instead.
    /// </summary>
    public async Task UpdateIodd()
    {
        if (_ioLinkSensor?.Identity is not IoLinkSensorIdentity identity)
        {
            return;
        }

        var ioLinkSensor = _ioLinkSensor;
        // A null response means the search failed and the helper has already shown an error
        // dialog.
        var ioddSearchResponse = await SearchIodd(identity.VendorId, identity.DeviceId);
        
        if (ioddSearchResponse is null)
        {
            return;
        }
        
        if (!ioddSearchResponse.FoundDevices.Any())
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Info", $"No IODDs found:\n Vendor-ID: {identity.VendorId} \n Device-ID: {identity.DeviceId}"));
            return; // No version is available for this IDD.
        }
        
        IoddDevice? latestIoddDevice = null;
        
        // A found entry newer than the installed version and than the previous pick overwrites
        // it, so the highest newer version wins wherever it is listed, and none when the
        // installed one is the newest.
        foreach (var ioddDevice in ioddSearchResponse.FoundDevices)
        {
            // For example, with installed version 1.0 and found versions 1.2, 1.1 and 0.9, 1.2
            // beats 1.0 and is kept, while 1.1 and 0.9 do not beat 1.2, so 1.2 is picked.
            if (Iodd.CompareVersions(ioddDevice.IoddVersion, latestIoddDevice?.IoddVersion ?? ioLinkSensor.IoddExt.Iodd.DocumentVersion) > 0)
            {
                latestIoddDevice = ioddDevice;
            }
        }

        if (latestIoddDevice is null)
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Info", "No update available!"));
            return;
        }
        
        // The manager may hold a newer import than the file the sensor is using, so its version is
        // checked against the pick before downloading.
        var existingIodd = _ioddManager.FindIodd(identity.VendorId, identity.DeviceId);
        
        if (existingIodd is not null && existingIodd.DocumentVersion == latestIoddDevice.IoddVersion)
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Info", "The newest IODD is already installed!"));
            return; // Latest Iodd is already installed!
        }

        // The download is requested by vendor and device ID only, not by the picked version.
        var existingIoddPath = await DownloadIodd(identity.VendorId, identity.DeviceId);
        
        // If no newer version was found or the download failed for some reason we do not try to import it.
        if (existingIoddPath is null)
        {
            return;
        }
        
        try
        {
            // Import failures are shown in a dialog and end the update without the success
            // message.
            _ioddManager.ImportIodd(existingIoddPath, true, true);
        }
        catch (Exception e)
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error", $"Error importing the updated IODD!\n{e.Message}."));
            return;
        }

        await _windowManager.ShowDialogAsync(new DialogViewModel("Info", "IODD successfully updated!\nReconnect the device to apply the changes."));
    }

    /// <summary>
    /// Iodd is taken from the sensor only when it reports HasIodd; otherwise it is cleared, so
    /// IoddAvailable and the other properties turn empty.
    /// </summary>
    private void UpdateInternal()
    {
        if (_ioLinkSensor != null && _ioLinkSensor.HasIodd)
        {
            Iodd = _ioLinkSensor.IoddExt.Iodd;
        }
        else
        {
            Iodd = null;
        }
    }

    /// <summary>
    /// Returns null after any exception, having already shown an error dialog, so callers only need
    /// a null check.
    /// </summary>
    private async Task<IoddSearchResult?> SearchIodd(int vendorId, int deviceId)
    {
        IoddSearchResult? ioddSearchResponse = null;
        try
        {
            var task = _ioddClient.SearchIodds(vendorId, deviceId, null, null);
            
            _notificationService.Notify(task, new TaskOptions("Searching IODD...", "Searching for Update"), new DisplayOptions(false));
            
            ioddSearchResponse = await task;
        }
        catch (HttpRequestException e) // Handles HTTP-errors like 404 etc.
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD download", "Could not connect to the Lorsavo-IODD-Service:\n" + e.Message));
        }
        catch (Exception e) // Handles other exception like no connection to the host applications.
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD download", e.Message ?? ""));
        }

        return ioddSearchResponse;
    }

    /// <summary>
    /// Returns the FullName of the downloaded result, or null when the result is null or an
    /// exception was caught and shown in a dialog.
    /// </summary>
    private async Task<string?> DownloadIodd(int vendorId, int deviceId)
    {
        try
        {
            var task = _ioddClient.DownloadIodd(vendorId, deviceId);
            
            var taskOptions = new TaskOptions("Downloading IODD...", "Downloading new IODD-Version");
            // The completion and fault texts are attached so the notification itself reports how
            // the download task ended.
            taskOptions.AddCompletionInfo("IODD download successful", "New IODD-Version downloaded successfully");
            taskOptions.AddFaultedInfo("IODD download failed", "Could not download new IODD-Version");
            
            _notificationService.Notify(task, taskOptions);

            var iodd = await task;
            return iodd?.FullName;
        }
        catch (HttpRequestException e) // Handles HTTP-errors like 404 etc.
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD Download", "Could not connect to the Lorsavo-IODD-Service:\n" + e.Message));
        }
        catch (Exception e) // Handles other exception like no connection to the host applications.
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD Download", e.Message));
        }

        return null;
    }
}
