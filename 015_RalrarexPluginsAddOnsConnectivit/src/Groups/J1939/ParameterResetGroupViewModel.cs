/*
 * Offers a reset of the parameters of the current J1939 device from the table tab.
 * UpdateCurrentItem stores the device, and ResetDeviceParameters runs the reset on the thread
 * pool. While it runs, a notification tracks the reset. If it fails, a warning is logged and a
 * dialog shows the exception message.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Visuals.Dialogs;
using System;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939 {
    public class ParameterResetGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab {
        private static readonly ILogger Logger = Logger<ParameterResetGroupViewModel>.Create();
        private readonly INotificationService _notificationService;
        private readonly Caliburn.Micro.IWindowManager _windowManager;

        private IJ1939Device _j1939Device;

        /// <summary>
        /// Takes the window manager and the notification service from the core services; both are
        /// used only by the reset path.
        /// </summary>
        public ParameterResetGroupViewModel(Common.Interfaces.ICoreServices coreServices) {
            _windowManager = coreServices.WindowManager;
            _notificationService = coreServices.NotificationService;
        }

        public override int SortingIndex => 5;

        public override string DisplayName => "Reset parameters";

        public void SetTab(ITabItem tab) {
            IsVisible = tab is IHaveMenuTreeType {MenuTreeType: MenuTreeType.Table};
        }

        /// <summary>
        /// Requires both a J1939 device model and a J1939 table document.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
            return item.ItemModel is IJ1939Device && doc is J1939TableViewModel;
        }

        /// <summary>
        /// Unlike the sync group, the item is dereferenced without a null check. A non-J1939 model
        /// keeps the previous device and skips Refresh.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item) {
            base.UpdateCurrentItem(item);

            if (!(item.ItemModel is IJ1939Device j1939Device)) {
                return;
            }

            _j1939Device = j1939Device;

            Refresh();
        }

        /// <summary>
        /// The task goes to the notification before the await, so a failure is reported in two
        /// places: as the notification's faulted text and as a dialog. If no device has been set
        /// yet, the call inside the task fails and takes the same catch path.
        /// </summary>
        public async Task ResetDeviceParameters() {
            try {
                var task = Task.Run(() => _j1939Device.ResetDeviceParameters());
                ShowResetDeviceNotification(task);
                await task;
            }
            catch (Exception exception) {
                // The dialog message carries the exception text, while the logger receives the
                // full exception.
                var (title, message) = ("Device reset failed", "Could not perform device reset of device: " + exception.Message);
                Logger.Warning(exception, message);
                await _windowManager.ShowDialogAsync(new DialogViewModel(title, message));
            }
        }

        private void ShowResetDeviceNotification(Task task) {
            var taskOptions = new TaskOptions("Resetting parameters", "Resetting default values and reloading parameters");
            // The completion text applies only when the task finishes without fault; no canceled
            // text is given because this task has no cancellation token.
            taskOptions.AddCompletionInfo("Parameters reset", "Parameters has been reset and reloaded successfully.");
            taskOptions.AddFaultedInfo(() => "Error resetting parameters", () => "The device SPN parameters could not be reset", null, NotificationType.Error);
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));
        }
    }
}
