/*
 * Lets the user make a J1939 device's buffered (volatile) parameter values persistent as defaults.
 * The group appears only for devices that report they can store volatile parameters. The save
 * itself runs on the thread pool while a notification tracks it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Visuals.Dialogs;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939 {
    public class SaveVolatileParametersGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab {
        private readonly INotificationService _notificationService;
        private readonly Caliburn.Micro.IWindowManager _windowManager;

        private IJ1939Device _j1939Device;

        public SaveVolatileParametersGroupViewModel(Common.Interfaces.ICoreServices coreServices) {
            _windowManager = coreServices.WindowManager;
            _notificationService = coreServices.NotificationService;
        }

        public override int SortingIndex => 3;

        public override string DisplayName => "Volatile parameters";

        public void SetTab(ITabItem tab) {
            IsVisible = tab is IHaveMenuTreeType {MenuTreeType: MenuTreeType.Table};
        }

        /// <summary>
        /// Returns false for any non-J1939 model before the capability check. The device's
        /// capability call therefore runs only for J1939 models.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
            if (!(item.ItemModel is IJ1939Device j1939Device)) {
                return false;
            }

            return doc is J1939TableViewModel && j1939Device.CanDeviceStoreVolatileParameters();
        }

        /// <summary>
        /// A non-J1939 model keeps the earlier device and skips Refresh, so saving targets the last
        /// J1939 device seen.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item) {
            base.UpdateCurrentItem(item);

            if (!(item.ItemModel is IJ1939Device j1939Device)) {
                return;
            }

            _j1939Device = j1939Device;

            Refresh();
        }

        public async Task SaveBufferedParameters() {
            try {
                // The task is shown through a notification built only with a title and text. No
                // completion, fault or display options are given here, unlike the reset group.
                var task = Task.Run(() => { _j1939Device.SaveBufferedParameters(); });
                _notificationService.Notify(task, new TaskOptions("Saving buffered parameters", "Setting the current value persistent as default value"));
                await task;
            }
            catch (System.Exception) {
                await _windowManager.ShowDialogAsync(new DialogViewModel("Saving buffered parameters failed", "Could not set the default values of buffered parameters"));
            }
        }
    }
}
