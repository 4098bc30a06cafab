/*
 * Adds a Factory reset button to the left pane for flex sensors shown in a display document, but
 * only when the device model offers a factory reset command. Pressing the button opens a
 * confirmation dialog. On OK, a background task first resets pending changes and then performs the
 * factory reset with progress reporting. The notification service tracks that task to show
 * progress, completion or failure, and an exception from the task is logged as a warning instead
 * of escaping the button handler.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.DFON.Docs.Bases;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane
{
    public class ResetGroupViewModel : DeviceGroupBaseViewModel<DfonDeviceModelBase>
    {
        private readonly ILogger _logger = Logger<ResetGroupViewModel>.Create();
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;

        public ResetGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, INotificationService notificationService) : base(deviceModelManager)
        {
            _windowManager = windowManager;
            _notificationService = notificationService;
        }

        public override string DisplayName => GroupTitles.DeviceCommands;

        public override int SortingIndex => 6;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return item.ItemModel is IFlexSensor && doc is DisplayDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without the command no button is added, which leaves this group with no components.
            if (DeviceModel.HasCommand<IFactoryResetCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel("Factory reset", ExecuteFactoryResetCommand));
            }
        }

        private async Task ExecuteFactoryResetCommand()
        {
            var resetCommand = DeviceModel.GetCommand<IFactoryResetCommand>();

            var viewModel = new DialogViewModel(
                "Attention", "Are you sure that you want to execute the " + resetCommand.Title.ToLower() + "?", DialogSize.Medium, DefaultButtons.OkAndCancel);
            var resultCommand = await _windowManager.ShowSelfClosingDialogAsync(this, viewModel);
            // A null dialog result counts as Cancel, so only an explicit true continues.
            if (resultCommand ?? false)
            {
                // The same progress object goes into the notification options and into
                // PerformFactoryReset, so the notification displays progress reported during the
                // reset.
                var progress = new StringProgress();
                var taskOptions = new TaskOptions(
                        "Resetting parameters", "This procedure may take a while.", progress)
                    .AddCompletionInfo(
                        "Factory reset completed",
                        "The parameters has been reset successfully.")
                    .AddFaultedInfo(
                        "Error while factory reset",
                        "An error occurred while trying to reset parameters.",
                        notificationType: NotificationType.Error);

                var task = Task.Run(async () =>
                {
                    // If the model is not a DfonFlexDeviceModel, the task finishes without
                    // resetting anything.
                    if (DeviceModel is DfonFlexDeviceModel deviceModel)
                    {
                        // Awaited in sequence, so pending changes are reset before the factory
                        // reset begins.
                        await deviceModel.ResetPendingChanges();
                        await deviceModel.PerformFactoryReset(progress, resetCommand);
                    }
                });

                // The task is registered before it is awaited, so the notification follows it from
                // its start and picks the completion or faulted text from its outcome.
                _notificationService.Notify(
                    task,
                    taskOptions,
                    new DisplayOptions(duration: DisplayDuration.For30Seconds));

                try
                {
                    // Awaiting rethrows a fault from the task; the catch only logs it, and the
                    // failure is left for the notification to report.
                    await task;
                }
                catch (Exception e)
                {
                    _logger.Warning(e, "Error during factory reset");
                }
            }
        }
    }
}
