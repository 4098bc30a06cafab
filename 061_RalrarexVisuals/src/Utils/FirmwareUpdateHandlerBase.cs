/*
 * Runs a firmware update from start to end. Update checks the subclass's prerequisites, asks the
 * user, disconnects the device, waits a second and calls PrepareAndStartUpdate. That method
 * records unfinished-update info, runs the subclass's UpdateFirmwareInternal behind a progress
 * dialog and, on success, clears the info and reconnects and navigates to the device. Subclasses
 * provide the device-specific steps and the names used in notifications and factory lookup, and
 * they handle CheckForFailedFirmwareUpdateDeviceEvent. The constructor subscribes to that event on
 * a background thread.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.Utils;

public abstract class FirmwareUpdateHandlerBase : IFirmwareUpdateHandler, IHandle<CheckForFailedFirmwareUpdateDeviceEvent>
{
    protected static readonly ILogger Logger = Logger<FirmwareUpdateHandlerBase>.Create();
    protected readonly IConfigurationService _configurationService;

    private readonly IEnumerable<IDeviceFactory> _deviceFactories;
    private readonly IDeviceManager _deviceManager;
    private readonly IItemSelectorNavigator _navigator;
    private readonly INotificationService _notificationService;
    protected readonly IWindowManager _windowManager;

    protected string _factoryDeviceName;
    /// <summary>
    /// Holds the progress reporter only while PrepareAndStartUpdate awaits the update, and is null
    /// before and after.
    /// </summary>
    protected IProgress<string> _progress;

    protected string _staticPluginUniqueName;

    protected FirmwareUpdateHandlerBase(IEventAggregator eventAggregator,
        IConfigurationService configurationService,
        INotificationService notificationService,
        IDeviceManager deviceManager,
        IEnumerable<IDeviceFactory> deviceFactories,
        IWindowManager windowManager, IItemSelectorNavigator navigator)
    {
        _configurationService = configurationService;
        _notificationService = notificationService;
        _deviceManager = deviceManager;
        _deviceFactories = deviceFactories;
        _windowManager = windowManager;
        _navigator = navigator;

        eventAggregator.SubscribeOnBackgroundThread(this);
    }

    public IUpdateFileRequester UpdateFileRequester { get; protected set; }

    public async Task<bool> Update(IDevice device, string updateFilePath)
    {
        if (!CheckPrerequisites(device))
        {
            return false;
        }

        // The device is cast with as, so a device that is not IConnectable reaches the subclass
        // and the dialog as null.
        var text = GetConfirmationDialogText(device as IConnectable);

        // Only an explicit true from the confirmation dialog continues. Cancel, or a null result,
        // ends Update with false.
        if (!await GetUserConfirmation(device as IConnectable, text))
        {
            return false;
        }

        // A failed update surfaces as the InvalidOperationException thrown in
        // PrepareAndStartUpdate, not as a false return.
        return await DisconnectDeviceAndStartUpdate(device, updateFilePath);
    }

    protected async Task PrepareAndStartUpdate(string firmwareFile,
        IDeviceConnectionParameters creationParameters,
        bool alreadyInDfuMode = false)
    {
        // Recorded before anything runs, and removed only after a successful update, so the record
        // stays if the update fails or throws.
        SetUnfinishedUpdateInfo(firmwareFile, creationParameters);

        var progress = new StringProgress();
        _progress = progress;

        progress.Report("Initializing device...");

        // The update task starts before any dialog is shown, so it runs whether or not the dialog
        // appears or is dismissed.
        var updateTask = UpdateFirmwareInternal(creationParameters, firmwareFile, progress);

        var progressDialog = new TaskDialogViewModel("Updating...", progress.Progress, progress, updateTask, false);

        await Execute.OnUIThreadAsync(async () =>
        {
            // The dialog is skipped when the task has already completed successfully; a faulted or
            // still-running task still shows it.
            if (updateTask.Status != TaskStatus.RanToCompletion)
            {
                var result = await _windowManager.ShowDialogAsync(progressDialog);

                // When the dialog closes with false, the running task is handed to the
                // notification service with the same progress reporter, shown for five seconds.
                if (result.HasValue && !result.Value)
                {
                    _notificationService.Notify(updateTask,
                        new TaskOptions("Updating firmware...",
                            "The firmware update is continuing in the background.",
                            progress),
                        new DisplayOptions(false, DisplayDuration.For5Seconds));
                }
            }
        });

        // Exceptions from UpdateFirmwareInternal propagate here, after the UI callback has
        // finished.
        var result = await updateTask;

        _progress = null;

        if (result)
        {
            _notificationService.NotifySuccess("Firmware update successful", "Firmware for \"" + _staticPluginUniqueName + "\" was updated successfully.",
                new DisplayOptions(DisplayDuration.For30Seconds), null);

            RemoveUnfinishedUpdateInfo();

            await Task.Delay(1000);
            
            // The factory is matched by display name against _factoryDeviceName. If none matches,
            // df is null and deviceConnection stays null, and any resulting failure in
            // ReconnectDevice is caught there.
            var deviceFactory = _deviceFactories.FirstOrDefault(f => f.Description.DisplayName == _factoryDeviceName);
            await ReconnectDevice(creationParameters, deviceFactory);
        }
        else
        {
            _notificationService.NotifyError("Firmware update failed", "Firmware update for \"" + _staticPluginUniqueName + "\" failed.",
                new DisplayOptions(DisplayDuration.Infinite), null);

            // Thrown after the error notification so the caller of Update sees the failure.
            throw new InvalidOperationException("Update failed");
        }
    }

    /// <summary>
    /// Hook for subclasses to adjust connection parameters before reconnecting; by default they
    /// pass through unchanged.
    /// </summary>
    protected virtual IDeviceConnectionParameters ValidateParameters(IDeviceConnectionParameters creationParameters)
    {
        return creationParameters;
    }

    async Task ReconnectDevice(IDeviceConnectionParameters creationParameters, IDeviceFactory df)
    {
        try
        {
            // The adjusted parameters are used for both connecting and navigating, while the log
            // message in the catch uses the original ones.
            var connectionParameters = ValidateParameters(creationParameters);
            var deviceConnection = df?.CreateConnection(connectionParameters);
            await _deviceManager.ConnectDevice(deviceConnection, df);
            await _navigator.NavigateToConnectedDevice(connectionParameters);
        }
        catch (Exception e)
        {
            // Reconnection failures are logged and turned into a warning that stays shown, so they
            // never escape PrepareAndStartUpdate.
            Logger.Error(e, $"Error during reconnection of device {_staticPluginUniqueName} on {creationParameters}.");
            _notificationService.NotifyWarning("Reconnect device failed",
                "Automatic reconnection of device failed, please try again.",
                new DisplayOptions(DisplayDuration.Infinite), null);
        }
    }

    async Task<bool> GetUserConfirmation(IConnectable master, string dialogText)
    {
        var vm = new DialogViewModel("Firmware Update", dialogText, DialogSize.SmallWidthVariableHeight, DefaultButtons.None)
        {
            DialogButtonDefinitions =
            {
                new DialogButtonDefinition("Start update", null, true),
                new DialogButtonDefinition("Cancel", null, false)
            }
        };

        var result = await _windowManager.ShowSelfClosingDialogAsync(master, vm, new[] { DeviceState.Online, DeviceState.Offline });

        return result == true;
    }

    async Task<bool> DisconnectDeviceAndStartUpdate(IDevice master, string firmwareFile)
    {
        var connectable = master as IConnectable;

        // Captured before disconnecting so the same parameters drive the update and the later
        // reconnect.
        var creationParameters = connectable.ConnectionParameters;

        await _deviceManager.Disconnect(master);

        await Task.Delay(1000);

        await PrepareAndStartUpdate(firmwareFile, creationParameters);

        // Always true once the update finishes; failures arrive as exceptions instead.
        return true;
    }

    public abstract bool CanUpdate(IDevice device);

    public abstract Task HandleAsync(CheckForFailedFirmwareUpdateDeviceEvent message, CancellationToken cancellationToken);

    protected abstract bool CheckPrerequisites(IDevice device);

    protected abstract Task<bool> UpdateFirmwareInternal(IDeviceConnectionParameters creationParameters,
        string firmwareFile,
        StringProgress progress);

    protected abstract void RemoveUnfinishedUpdateInfo();

    protected abstract void SetUnfinishedUpdateInfo(string firmwareFile, IDeviceConnectionParameters creationParameters);
        
    protected abstract string GetConfirmationDialogText(IConnectable connectable);
}
