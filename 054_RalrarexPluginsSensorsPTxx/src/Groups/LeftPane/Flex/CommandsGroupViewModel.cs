/*
 * Puts two buttons, factory reset and calibration reset, into a left-pane group for config-bus
 * sensors. Each button follows the same path. It looks up a command object on the device model and
 * asks the user for a yes/no confirmation that names the command. It then runs the reset on a
 * worker thread. The running task goes to the notification service with progress, success and
 * fault texts, and the handler then awaits it, so an exception is logged instead of escaping the
 * button callback.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.Sensors.PTxx.Commands;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane.Flex;

public class CommandsGroupViewModel : DeviceGroupBaseViewModel<PTxxFlexDeviceModelBase>
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger.Create(nameof(CommandsGroupViewModel));
    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;

    public CommandsGroupViewModel(
        IDeviceModelManager deviceModelManager,
        IWindowManager windowManager,
        INotificationService notificationService) : base(deviceModelManager)
    {
        _windowManager = windowManager;
        _notificationService = notificationService;
    }

    public override string DisplayName => GroupTitles.DeviceCommands;

    public override int SortingIndex => 5;

    /// <summary>
    /// Shown only when the item is a config-bus sensor and the document derives from this plugin's
    /// own DocViewModelBase, which the qualified name Docs.DocViewModelBase selects.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        => doc is Docs.DocViewModelBase && item.ItemModel is ConfigBusSensor;

    protected override void InitializeDeviceGroupComponents()
    {
        AddGroupComponents();
    }

    private void AddGroupComponents()
    {
        AddComponent(new DeviceGroupButtonViewModel("Factory reset", ExecuteFactoryResetCommand));
        AddComponent(
            new DeviceGroupButtonViewModel("Calibration reset", ExecuteCalibrationResetCommand));
    }

    /// <summary>
    /// Runs when the factory reset button is pressed; nothing is sent to the device unless the user
    /// confirms.
    /// </summary>
    private async Task ExecuteFactoryResetCommand()
    {
        var resetCommand = DeviceModel.GetCommand<FactoryResetCommand>();

        var shouldExecute =
            await _windowManager.ShowSelfClosingDialogAsync(this,
                new DialogViewModel("Attention", $"Are you sure that you want to execute the {resetCommand.Title.ToLower()}?",
                    defaultButtons: DefaultButtons.YesAndNo));
        // The dialog result is a nullable bool, so closing the dialog without choosing (null)
        // counts as No, just like an explicit No.
        if (shouldExecute ?? false)
        {
            // The same StringProgress instance goes to the task options and to the reset call, so
            // the notification and the reset share one progress object.
            var progress = new StringProgress();
            var taskOptions = new TaskOptions("Resetting parameters", "This procedure may take a while.", progress);
            taskOptions.AddCompletionInfo("Factory reset completed",
                "The parameters has been reset successfully.",
                notificationType: NotificationType.Success);
            taskOptions.AddFaultedInfo("Error while factory reset",
                "An error occurred while trying to reset parameters.");
            // Task.Run keeps the awaited device calls off the UI thread; inside, pending changes
            // are reset before the reset command runs, and this order is kept in both buttons.
            var task = Task.Run(async () =>
            {
                await DeviceModel.ResetPendingChanges();
                await DeviceModel.PerformFactoryReset(progress, resetCommand);
            });
            // The notification receives the task itself together with the completion and fault
            // texts registered above, with an infinite display duration.
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.Infinite));
            try
            {
                await task;
            }
            catch (Exception e)
            {
                // The exception stops here: it is logged as a warning and not rethrown, so the
                // button handler completes normally.
                Logger.Warning(e, "Error during factory reset");
            }
        }

    }

    /// <summary>
    /// Same flow as the factory reset, but it fetches UserCalibrationResetCommand and passes that
    /// command to PerformFactoryReset. The two buttons differ only in the command object passed and
    /// in the texts shown.
    /// </summary>
    private async Task ExecuteCalibrationResetCommand()
    {
        var resetCommand = DeviceModel.GetCommand<UserCalibrationResetCommand>();

        var shouldExecute =
            await _windowManager.ShowSelfClosingDialogAsync(this,
                new DialogViewModel("Attention", $"Are you sure that you want to execute the {resetCommand.Title.ToLower()}?",
                    defaultButtons: DefaultButtons.YesAndNo));
        if (shouldExecute ?? false)
        {
            var progress = new StringProgress();
            var taskOptions = new TaskOptions("Resetting calibration", "This procedure may take a while.", progress);
            taskOptions.AddCompletionInfo("Calibration reset completed",
                "The calibration has been reset successfully.",
                notificationType: NotificationType.Success);
            taskOptions.AddFaultedInfo("Error while calibration reset",
                "An error occurred while trying to reset calibration.");
            var task = Task.Run(async () =>
            {
                await DeviceModel.ResetPendingChanges();
                await DeviceModel.PerformFactoryReset(progress, resetCommand);
            });
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.Infinite));
            try
            {
                await task;
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Error during calibration reset");
            }
        }
    }
}
