/*
 * Adds a factory reset button to a device group that appears only for flex sensors on three
 * parametrization documents. Clicking the button asks for confirmation and then runs the reset on
 * a background task. The model's runtime type picks which reset steps run. The task goes to the
 * notification service together with progress, success and error texts. The task is then awaited
 * so that any exception is logged instead of escaping the button handler.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex
{
    public class ResetGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Used only to record exceptions thrown by the background reset task.
        /// </summary>
        private readonly ILogger _logger = Logger<ResetGroupViewModel>.Create();

        public ResetGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, INotificationService notificationService)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
            _notificationService = notificationService;
        }

        public override string DisplayName => GroupTitles.DeviceCommands;
        public override int SortingIndex => 6;

        /// <summary>
        /// Both checks must pass: the item must be an IFlexSensor, and the document must be one of
        /// the three parametrization view models listed; any other pairing hides this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return item.ItemModel is Common.Flex.Devices.IFlexSensor &&
                (doc is Docs.Parametrization.SubDocs.Switch.SubDocs.Switch1ParametrizationDocViewModel ||
                doc is Docs.Parametrization.SubDocs.Switch.SubDocs.Switch2ParametrizationDocViewModel ||
                doc is Docs.Parametrization.SubDocs.InputOutputParametrizationDocViewModel);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            //Factory reset
            if (DeviceModel.HasCommand<IFactoryResetCommand>())
            {
                // The button exists only when the model exposes IFactoryResetCommand, which is why
                // ExecuteFactoryResetCommand calls GetCommand without checking first.
                AddComponent(new DeviceGroupButtonViewModel("Factory reset", ExecuteFactoryResetCommand));
            }
        }

        private async Task ExecuteFactoryResetCommand()
        {
            var resetCommand = DeviceModel.GetCommand<IFactoryResetCommand>();

            DialogViewModel dialog = new("Attention", $"Are you sure that you want to execute the {resetCommand.Title.ToLower()}?", DialogSize.Small, DefaultButtons.OkAndCancel);
            bool? result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);

            // A null result and a false result both abort, so only an explicit true continues to
            // the reset.
            if (result is null || !result.Value)
            {
                return;
            }

            // The same progress instance goes to the notification options and to
            // PerformFactoryReset, so text the reset reports can appear in the notification.
            var progress = new StringProgress();

            TaskOptions options = new("Resetting parameters", "This procedure may take a while.", progress);

            options.AddCompletionInfo("Factory reset completed", "The parameters has been reset successfully.");
            options.AddFaultedInfo("Error while factory reset", "An error occurred while trying to reset parameters.");

            // Task.Run keeps the device work off the calling thread. The 0x0BC0 and LxFS models
            // discard pending changes before resetting with progress. The 3014 model just sends
            // its FactoryResetCommand. A model that matches none of the three types runs nothing.
            var task = Task.Run(async () =>
            {
                if (DeviceModel is CleverLevelFlexDeviceModel0x0BC0 deviceModel)
                {
                    await deviceModel.ResetPendingChanges();
                    await deviceModel.PerformFactoryReset(progress, resetCommand);
                }

                if (DeviceModel is CleverLevelFlexDeviceModel3014 v3014Device)
                {
                    await v3014Device.GetCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings.FactoryResetCommand>().SendCommandAsync();
                }

                if (DeviceModel is CleverLevelFlexDeviceModelLxFSBase lxfsDevice)
                {
                    await lxfsDevice.ResetPendingChanges();
                    await lxfsDevice.PerformFactoryReset(progress, resetCommand);
                }
            });
            // The notification is handed the task before it is awaited, so it can show the
            // completion or faulted text above.
            _notificationService.Notify(task, options, new DisplayOptions(DisplayDuration.For30Seconds));

            try
            {
                // Awaiting rethrows any failure from the task; it is caught and logged as a
                // warning rather than propagated from the button's async handler.
                await task;
            }
            catch (System.Exception e)
            {
                _logger.Warning(e, "Error during factory reset");
            }
        }
    }
}
