/*
 * Exports the SPN values of the current J1939 device to a .parameter file and imports them back.
 * Both directions go through a SensorParameterManager this class creates itself. Save and Restore
 * each open a file dialog, and the chosen folder is remembered under one key shared by both
 * directions. Restore reports progress through a notification and turns two known incompatibility
 * exceptions into specific warnings. Any other error becomes a generic warning.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Exceptions;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939 {
    public class StoreAndRestoreGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab {
        private static readonly ILogger Logger = Logger<StoreAndRestoreGroupViewModel>.Create();
        /// <summary>
        /// A single key serves import and export, so a path picked for one becomes the start folder
        /// of the other.
        /// </summary>
        private const string LastUsedPathKey = "General.ParameterImportExport";
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly INotificationService _notificationService;
        private readonly SensorParameterManager _sensorParameterManager;

        /// <summary>
        /// Holds the concrete J1939Device type because export, import and the Identity casts work
        /// with it rather than with the interface.
        /// </summary>
        private J1939Device _j1939Device;

        public StoreAndRestoreGroupViewModel(Common.Interfaces.ICoreServices coreServices, ILastUsedPathsService lastUsedPathsService) {
            _lastUsedPathsService = lastUsedPathsService;

            _notificationService = coreServices.NotificationService;
            _sensorParameterManager = new SensorParameterManager(new ConfigurationService(".", null, null, null));
        }

        public override int SortingIndex => 3;

        public override string DisplayName => GroupTitles.SaveAndRestoreParameters;

        public void SetTab(ITabItem tab) {
            IsVisible = tab is IHaveMenuTreeType {MenuTreeType: MenuTreeType.Table};
        }

        /// <summary>
        /// Shown only for a J1939Device in a J1939 table document that has variables, so a device
        /// without variables offers no save or restore.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
            if ((item.ItemModel is not J1939Device device) || doc is not J1939TableViewModel) {
                return false;
            }

            return device.HasVariables;
        }

        public override void UpdateCurrentItem(IItemModelContainer item) {
            base.UpdateCurrentItem(item);

            if (!(item.ItemModel is J1939Device j1939Device)) {
                return;
            }

            _j1939Device = j1939Device;

            Refresh();
        }

        /// <summary>
        /// The dialog runs on the calling thread, but the empty-path check runs inside Task.Run. A
        /// canceled dialog still schedules a task that returns at once.
        /// </summary>
        public async Task Save() {
            var filePath = OpenFileDialog(TaskTypeEnum.ParameterExport);

            await Task.Run(() => {
                if (filePath.IsNullOrEmpty()) {
                    return;
                }

                // Export errors are handled inside the task: the user gets a warning, the
                // exception is logged, and the success message is skipped.
                try {
                    _sensorParameterManager.ExportSpnValuesToFile(_j1939Device, filePath);
                }
                catch (Exception e) {
                    _notificationService.NotifyWarning("Export failed", "Error while exporting SPN values");
                    Logger.Warning(e, "Error while exporting SPN values");
                    return;
                }

                _notificationService.NotifyInfo("Parameter saved successfully", "File: " + filePath);
            });
        }

        public async Task Restore() {
            var importFile = OpenFileDialog(TaskTypeEnum.ParameterImport);

            if (importFile.IsNullOrEmpty()) {
                return;
            }

            // Import progress is reported as text through this progress object into the
            // notification, and "Finished" is reported after a successful await.
            var progress = new StringProgress();
            var taskOptions = new TaskOptions("Restoring device parameters", "Running configuration...", progress);
            taskOptions.AddFaultedInfo("Parameter restore failed", "Error while parameter restore.");
            taskOptions.AddCompletionInfo("Parameter restore complete", "Parameters have been successfully restored");
            // The task comes straight from the manager without Task.Run. The notification is
            // attached before the await, so its faulted text can appear alongside the warnings
            // below.
            var task = _sensorParameterManager.ImportSpnValuesFromFile(_j1939Device, importFile, progress);
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

            try {
                await task;
                progress.Report("Finished");
            }
            catch (R600VPartNumberIncompatibleException spnException) {
                var errorMessage = $"Parameter file can not be applied for device {((J1939DeviceIdentity)_j1939Device.Identity).PartNumber} it is only valid for {spnException.PartNumber} devices.";
                Logger.Warning(spnException, errorMessage);
                _notificationService.NotifyWarning("Parameter file not compatible", errorMessage);
            }
            catch (R600VFirmwareVersionIncompatibleException spnException) {
                var firmware = R600VFirmwareVersion.CreateFromString(((J1939DeviceIdentity)_j1939Device.Identity).ApplicationFirmwareVersion);
                // Only the part after the first underscore is shown. For "abc_def" the text reads
                // "def", for "a_b_c" it reads "b", and a value with no underscore gives "---".
                var compatibleFirmwareVersion = spnException.FirmwareVersion.Split('_');
                var errorMessage =
                    $"Parameter file can not be applied for firmware {firmware.Major}.{firmware.Minor} it is only valid for devices with firmware {(compatibleFirmwareVersion.Length > 1 ? compatibleFirmwareVersion[1] : "---")}.";
                Logger.Warning(spnException, errorMessage);
                _notificationService.NotifyWarning("Parameter file not compatible", errorMessage);
            }
            catch (Exception ex) {
                Logger.Warning(ex, "Error while parameter restore");
                _notificationService.NotifyWarning("Parameter import failed", "Error while parameter restore");
            }
        }

        /// <summary>
        /// Selects between the open-file and the select-or-create dialog in OpenFileDialog.
        /// </summary>
        private enum TaskTypeEnum {
            ParameterImport,
            ParameterExport
        }

        /// <summary>
        /// Returns null when the dialog is dismissed. Otherwise it stores the result as the new
        /// last-used path before returning it, so the next dialog starts there.
        /// </summary>
        private string OpenFileDialog(TaskTypeEnum taskType) {
            var dialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            bool dialogResult;

            switch (taskType) {
            case TaskTypeEnum.ParameterImport:
                // Import also accepts any file type, while export offers only the .parameter
                // filter and a suggested name.
                dialogResult = dialog.OpenSelectFile(false, "Parameter file (*.parameter)|*.parameter|All files (*.*)|*.*");
                break;
            case TaskTypeEnum.ParameterExport:
                dialogResult = dialog.OpenSelectOrCreateFile("*.parameter", "Parameter file (*.parameter)|*.parameter", GetDefaultFileName());
                break;
            default:
                // Reached only for a value outside the two enum members.
                throw new ArgumentOutOfRangeException(nameof(taskType), taskType, null);
            }

            if (!dialogResult) {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedPathKey, dialog.Result);

            return dialog.Result;
        }

        /// <summary>
        /// Any failure while reading or parsing the firmware is swallowed, which leaves both parts
        /// empty.
        /// </summary>
        private string GetDefaultFileName() {
            var firmwareVersion = string.Empty;
            var firmwareType = string.Empty;

            try {
                var firmware = R600VFirmwareVersion.CreateFromString((_j1939Device.Identity as J1939DeviceIdentity)?.ApplicationFirmwareVersion);
                firmwareVersion = firmware.ToString();
                firmwareType = firmware.FirmwareType.GetDescription();
            }
            catch (Exception) {}

            // With a firmware type description "T" and version "V" the name is "T_V_" followed by
            // the 14-digit ddMMyyyyHHmmss timestamp. If parsing failed it becomes "SPN_Values__"
            // plus the timestamp, with two underscores.
            return $"{(firmwareType.IsNullOrEmpty() ? "SPN_Values" : firmwareType)}_{firmwareVersion}_{DateTime.Now.ToString("ddMMyyyyHHmmss")}";
        }
    }
}
