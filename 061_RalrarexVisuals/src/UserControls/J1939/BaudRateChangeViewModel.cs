/*
 * Lets the user change the baud rate of the selected J1939 device from a dialog. UpdateCurrentItem
 * records the selected device, or clears it when the selection is not a device. ShowConfigDialog
 * opens a BaudRateConfigDialogViewModel preset to the device's current rate. When the dialog
 * returns true, it runs Configure, hands the resulting task to the notification service and
 * reports the outcome through a shared StringProgress. The new rate is only written through
 * SetBaudRate; the device still needs a manual power cycle before the rate takes effect.
 */
#nullable enable

using System;
using System.Threading.Tasks;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.J1939;

public sealed class BaudRateChangeViewModel : GroupContentViewModelBase
{
    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;
    /// <summary>
    /// Set by UpdateCurrentItem; any item that is not an IJ1939Device resets it to null, which
    /// turns ShowConfigDialog into a no-op.
    /// </summary>
    private IJ1939Device? _device;

    public BaudRateChangeViewModel(
        IWindowManager windowManager,
        INotificationService notificationService,
        int sortingIndex)
    {
        _windowManager = windowManager;
        _notificationService = notificationService;
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => "Baud rate settings";

    /// <summary>
    /// Computed on every access rather than cached, and null whenever no device is selected.
    /// </summary>
    private BaudRate? CurrentBaudRate => _device?.Configuration.BaudRate;

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        if (item.ItemModel is IJ1939Device device)
        {
            _device = device;
            return;
        }

        _device = null;
    }

    public async Task ShowConfigDialog()
    {
        // Without a device or a known current rate there is nothing to preselect in the dialog, so
        // the command returns silently.
        if (_device is null || CurrentBaudRate is null)
        {
            return;
        }

        var configDialogViewModel = new BaudRateConfigDialogViewModel(CurrentBaudRate.Value);
        var dialogViewModel = new DialogViewModel(
            "Baud rate configuration",
            configDialogViewModel,
            DialogSize.Variable,
            DefaultButtons.None);

        var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);
        // Any result other than true, including null, counts as cancel, and nothing is written to
        // the device.
        if (result != true)
        {
            return;
        }

        var progress = new StringProgress();
        var taskOptions = new TaskOptions(
            "Configuring device",
            "Running configuration...",
            progress);
        taskOptions.AddFaultedInfo(
            "Device configuration failed",
            "Error while configuring device.");
        taskOptions.AddCompletionInfo(
            "Device configuration complete",
            "The device has been successfully configured.");

        // Configure contains no await, so it runs to completion on this line, before Notify is
        // reached. An exception from SetBaudRate is stored in the returned task instead of being
        // thrown here.
        var task = Configure(configDialogViewModel.BaudRate, progress);
        // taskOptions carries separate texts for a faulted task and a completed one.
        _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));
        try
        {
            // Awaiting rethrows a stored exception; it is logged and turned into progress text
            // instead of escaping the command.
            await task;
            progress.Report("Finished");
        }
        catch (Exception ex)
        {
            Logger.Warning(ex, "Could not change baud rate");
            progress.Report("Could not change baud rate");
        }
    }

    private async Task Configure(BaudRate? baudRate, StringProgress progress)
    {
        // Becomes true only when a rate was actually written, so the power-cycle hint appears only
        // in that case.
        bool restartNeeded = false;

        progress.Report("Configuring device...");
        // Choosing the rate the device already has writes nothing. For example, current A and
        // selected A produce only the "Configuring device..." message.
        if (baudRate is not null && !Equals(baudRate.Value, CurrentBaudRate))
        {
            progress.Report("Setting baud rate parameter...");
            // The null-forgiving operator relies on ShowConfigDialog having checked _device before
            // it called Configure.
            _device!.SetBaudRate(baudRate.Value);
            restartNeeded = true;
        }

        if (restartNeeded)
        {
            progress.Report("Manually perform power cycle to apply baud rate change");
        }
    }

    private static readonly ILogger Logger = Logger<BaudRateChangeViewModel>.Create();
}
