/*
 * Lets the user store, restore, import and export a sensor's parameter settings, save a CSV data
 * snapshot, and see or trigger the device's data storage upload request. AssignSensor must run
 * before most actions: it hooks the sensor's write event, loads the setups stored for the sensor's
 * compatibility id and checks whether the upload command is supported. Choosing a setup asks for
 * confirmation, writes its settings to the device on a background task reported through the
 * notification service, and marks it selected only when that write succeeds. While the write runs,
 * the device's own write events are ignored so the selection is not reset. Stored setups are
 * written back to the configuration service under the compatibility id.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Controls.Buttons;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using CsvHelper;
using CsvHelper.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection {
    public sealed class ParameterSectionViewModel : Screen {
        /// <summary>
        /// Public texts shown through DataStorageInfo; an empty info text hides the info and means
        /// no request is pending.
        /// </summary>
        public const string DataStorageNotSupportedMessage = "Device does not provide upload request feature";
        public const string DataStorageActiveRequestMessage = "Upload request is active";
        public const string DataStorageRequestFailedMessage = "Set upload request failed";

        private static readonly ILogger Logger = Logger<ParameterSectionViewModel>.Create();

        /// <summary>
        /// Picks the file filter in OpenFileDialog and the default name in GetDefaultFileName;
        /// import has no default name.
        /// </summary>
        private enum TaskTypeEnum {
            ParameterImport,
            ParameterExport,
            DataSnapshot
        }

        /// <summary>
        /// Index given to the single setup that ExportSetup writes to a file.
        /// </summary>
        private const int ExportIndex = 4;

        /// <summary>
        /// Shared key, so import, export and snapshot dialogs all open in the folder chosen last by
        /// any of them.
        /// </summary>
        private const string LastUsedPathKey = "General.ParameterImportExport";

        private readonly IConfigurationService _configuration;
        private readonly IWindowManager _windowManager;
        private readonly INotificationService _notificationService;
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly ISensorParameterManager _sensorParameterManager;
        private readonly IHelpTipService _helpTipService;

        private string _dataStorageInfo;
        /// <summary>
        /// Set only around the selection change in SetSelectedSetup, so the SelectionChanged the
        /// view raises for that change does not start a second confirm-and-apply.
        /// </summary>
        private bool _ignoreSelectionChangedEvent;
        /// <summary>
        /// Whether the device supports the store command; set by InitializeDataStorage or the
        /// IsDataStorageEnabled setter.
        /// </summary>
        private bool _isDataStorageUploadAvailable;
        /// <summary>
        /// Written only by ReadDataStorageRequestFlag from the value read off the device.
        /// </summary>
        private bool _isDataStorageUploadRequestActive;
        private VisualParameterSetup _selectedSetup;
        private IIoLinkSensor _sensor;
        /// <summary>
        /// True while TryApplySettings writes to the device; it disables setup changes and makes
        /// Sensor_VariableChangedEvent ignore the resulting write events.
        /// </summary>
        private bool _storingToSensorInProgress;


        public ParameterSectionViewModel(IConfigurationService configuration, 
                                         IWindowManager windowManager,
                                         INotificationService notificationService,
                                         ILastUsedPathsService lastUsedPathsService,
                                         ISensorParameterManager sensorParameterManager,
                                         IHelpTipService helpTipService,
                                         bool hasParameterSetup) {
            _configuration = configuration;
            _windowManager = windowManager;
            _notificationService = notificationService;
            _lastUsedPathsService = lastUsedPathsService;
            _sensorParameterManager = sensorParameterManager;
            _helpTipService = helpTipService;
            HasParameterSetup = hasParameterSetup;
        }

        public bool HasParameterSetup { get; }

        public string HelpIdParameterSetups { get; set; }
        public bool HelpIdParameterSetupsIsValid { get; private set; }

        public string HelpIdImportExport { get; set; }
        public bool HelpIdImportExportIsValid { get; private set; }

        public string HelpIdDataStorage { get; set; }
        public bool HelpIdDataStorageIsValid { get; private set; }

        public bool IsParameterSetupChangeAllowed => !_storingToSensorInProgress;

        public string DataStorageInfo {
            get => _dataStorageInfo;
            // The two extra notifications are needed because the data storage flags are set as
            // plain fields, and this setter is the point where the view learns of them.
            set {
                Set(ref _dataStorageInfo, value);
                NotifyOfPropertyChange(nameof(DataStorageInfoVisible));
                NotifyOfPropertyChange(nameof(IsDataStorageEnabled));
            }
        }

        public bool DataStorageInfoVisible => !string.IsNullOrEmpty(_dataStorageInfo);

        /// <summary>
        /// Stays null until AssignSensor loads it, and is loaded only when HasParameterSetup is
        /// true.
        /// </summary>
        public ObservableCollection<VisualParameterSetup> ParameterSetups { get; private set; }

        /// <summary>
        /// Read-only for the view; changed only through SetSelectedSetup, which suppresses the
        /// resulting selection event.
        /// </summary>
        public VisualParameterSetup SelectedSetup => _selectedSetup;

        public bool IsDataStorageEnabled {
            // Enabled only when the command is supported and no upload request is pending; the
            // setter writes just the availability flag.
            get => _isDataStorageUploadAvailable && !_isDataStorageUploadRequestActive;
            set => Set(ref _isDataStorageUploadAvailable, value);
        }

        /// <summary>
        /// Unhooks the previous sensor first so a reassigned view does not react to two devices. A
        /// null sensor throws after the old one has already been unhooked.
        /// </summary>
        public void AssignSensor(IIoLinkSensor sensor) {
            if (_sensor != null) {
                _sensor.VariableWrittenEvent -= Sensor_VariableChangedEvent;
            }
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _sensor.VariableWrittenEvent += Sensor_VariableChangedEvent;
            // Setups load before the data storage state is read; both need the new _sensor set
            // just above.
            LoadAllSetupsInitially();
            InitializeDataStorage();
        }

        /// <summary>
        /// Needs an assigned sensor; on failure the error text of the device variable, or a generic
        /// message, is shown instead of the request state.
        /// </summary>
        public void ActivateDataStorage() {
            // A command in sync with the device is read as success; the flag is then read back from
            // the device instead of being assumed.
            var result = _sensor.IoddExt.ExecuteSystemCommand(SystemCommand.ParamDownloadStore);
            if (result.Type == VariableState.SyncWithDevice) {
                ReadDataStorageRequestFlag();
                return;
            }
            if (result is IVariableErrorState state) {
                DataStorageInfo = state.ErrorText;
                return;
            }
            DataStorageInfo = DataStorageRequestFailedMessage;
        }

        /// <summary>
        /// Each help id is stored with a cached validity flag that the view can bind to; the other
        /// two Assign methods do the same for their ids.
        /// </summary>
        public void AssignParameterSetupHelp(string helpIdParameterSetups) {
            HelpIdParameterSetups = helpIdParameterSetups;
            HelpIdParameterSetupsIsValid = _helpTipService.IsHelpSourceValid(HelpIdParameterSetups);
        }

        public void AssignImportExportHelp(string helpIdImportExport) {
            HelpIdImportExport = helpIdImportExport;
            HelpIdImportExportIsValid = _helpTipService.IsHelpSourceValid(HelpIdImportExport);
        }

        public void AssignDataStorageHelp(string helpIdDataStorage) {
            HelpIdDataStorage = helpIdDataStorage;
            HelpIdDataStorageIsValid = _helpTipService.IsHelpSourceValid(HelpIdDataStorage);
        }

        /// <summary>
        /// Only help tip buttons carry an id; any other argument is ignored.
        /// </summary>
        public void HelpTipButtonPressed(object args) {
            if (!(args is HelpTipIconButton b)) {
                return;
            }
            _helpTipService?.Show(b.HelptipId, b);
        }

        /// <summary>
        /// Lets the user pick slot 1, 2 or 3, reads the device's current parameters into it,
        /// selects it and persists every setup. Example: with setups 0 and 1 stored, saving to slot
        /// 2 finds no match, so the dialog's new item gets the settings, is inserted after setup 1,
        /// and the configuration is written with indexes 0, 1 and 2.
        /// </summary>
        public async Task SaveSetup() {
            if (_sensor == null) {
                return;
            }

            var setupSelectionVm = new ParameterSetupSelectionViewModel();
            var dialogVm = new DialogViewModel("Store Settings", setupSelectionVm, DialogSize.Small,
                DefaultButtons.OkAndCancel);
            await _windowManager.ShowSelfClosingDialogAsync(this, dialogVm);
            // A dialog closed without a result counts as cancel.
            if (!dialogVm.Result.GetValueOrDefault()) {
                return;
            }

            var selectedDialogSetup = setupSelectionVm.SelectedItem;
            // An existing setup with the same index is overwritten in place rather than
            // duplicated.
            var selectedSetup =
                ParameterSetups.FirstOrDefault(p => p.Index == selectedDialogSetup.Index) ?? selectedDialogSetup;
            selectedSetup.Settings = _sensorParameterManager.ExportParameters(_sensor);
            SetSelectedSetup(selectedSetup);

            // The whole list is persisted, not only the changed setup.
            _configuration.SetConfig(new ParameterConfiguration {
                Setups = CreateParameterSetups(ParameterSetups)
            }, _sensor.CompatibilityId);
        }

        public async Task ImportSetup() {
            if (_sensor == null) {
                return;
            }

            var filePath = OpenFileDialog(TaskTypeEnum.ParameterImport);
            // Nothing is imported if the screen was deactivated while the file dialog was open.
            if (filePath == null || !IsActive) {
                return;
            }

            ParameterConfiguration config;
            try {
                // Parameter files are written without a type id (see ExportSetup), as the IODD
                // explorer writes and reads them.
                config = _configuration.Import<ParameterConfiguration>(filePath, false);
            }
            catch (Exception e) {
                var message = $"Settings could not be restored from file [{filePath}].";
                Logger.Error($"{message} Exception: {e.Message}");
                await ShowMessageDialog("Attention", message);
                return;
            }

            // Only the first setup of the file is used; a file with no setups is reported like an
            // unreadable file. A null result means the manager rejected the settings
            // and nothing is applied.
            if (!config.Setups.Any()) {
                await ShowMessageDialog("Attention", $"Settings could not be restored from file [{filePath}].");
                return;
            }
            // The manager checks the file's settings against this sensor before anything is
            // written.
            var importedSettings = _sensorParameterManager.ValidateImportParameters(_sensor, config.Setups.First().Settings);
            if (importedSettings == null) {
                return;
            }

            await SelectCurrentSetup(importedSettings);
        }

        /// <summary>
        /// Parameters are read before the dialog opens, so a failed read never prompts for a file.
        /// </summary>
        public async Task ExportSetup() {
            if (_sensor == null) {
                return;
            }

            var settings = _sensorParameterManager.ExportParameters(_sensor);
            if (settings == null) {
                return;
            }

            var filePath = OpenFileDialog(TaskTypeEnum.ParameterExport);
            if (string.IsNullOrEmpty(filePath)) {
                return;
            }

            var configuration = new ParameterConfiguration();
            configuration.Setups.Add(new ParameterSetup(ExportIndex, settings));

            // The history entry is written before the export, so it is kept even when writing the
            // file fails.
            AddToParameterHistory(filePath);

            try {
                _configuration.Export(configuration, filePath, false);
                _notificationService.NotifyInfo("Settings exported", $"Saved to \"{filePath}\"",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }
            catch (Exception e) {
                var message = $"Settings could not be saved to file [{filePath}].";
                Logger.Error($"{message} Exception: {e.Message}");
                await ShowMessageDialog("Attention", message);
            }
        }

        /// <summary>
        /// Records an exported path in a history grouped by vendor id, newest first. Example:
        /// vendor 42, device 7 and path p insert the item ("7", p) at the front of the list stored
        /// under "42", creating that list if absent, and the history is saved again.
        /// </summary>
        private void AddToParameterHistory(string filePath) {
            var vendorIdString = _sensor.VendorId.ToString();
            var deviceIdString = _sensor.DeviceId.ToString();
            var lastUsedFileHistoryConfig = _configuration.GetConfig<UsedParameterFileHistoryConfiguration>();

            var deviceHistory =
                lastUsedFileHistoryConfig.ContainsKey(vendorIdString) ? lastUsedFileHistoryConfig[vendorIdString] : null;
            if (deviceHistory == null) {
                lastUsedFileHistoryConfig.Add(vendorIdString, new List<ParameterConfigHistoryItem>());
                deviceHistory = lastUsedFileHistoryConfig[vendorIdString];
            }

            var historyItem = new ParameterConfigHistoryItem(deviceIdString, filePath);
            deviceHistory.Insert(0, historyItem);
            lastUsedFileHistoryConfig[vendorIdString] = deviceHistory;

            _configuration.SetConfig(lastUsedFileHistoryConfig);
        }

        /// <summary>
        /// Reacts only to a single newly added VisualParameterSetup; clicking the already selected
        /// setup does nothing.
        /// </summary>
        public async Task HandleSelectionChanged(SelectionChangedEventArgs e) {
            if (_ignoreSelectionChangedEvent) {
                return;
            }

            if (e?.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is VisualParameterSetup newSetup) {
                if (_selectedSetup == newSetup) {
                    return;
                }
                await ImportAndSetSelectedSetup(newSetup);
            }
        }

        /// <summary>
        /// The selection moves only after the device accepted the settings; a failed write keeps
        /// the old SelectedSetup.
        /// </summary>
        public async Task ImportAndSetSelectedSetup(VisualParameterSetup newSetup) {
            var completedWithoutAbort = await AskUserForConfirmation();
            // Only an explicit Yes applies; No or a null result aborts. Raising the change makes
            // the view snap back to the previous selection.
            if (completedWithoutAbort != true) {
                NotifyOfPropertyChange(nameof(SelectedSetup));
                return;
            }

            var readyToSelect = await TryApplySettings(newSetup.Settings);
            if (readyToSelect) {
                SetSelectedSetup(newSetup);
            }
        }

        /// <summary>
        /// A null or empty snapshot ends here without opening a file dialog.
        /// </summary>
        public async Task SaveDataSnapshot() {
            if (_sensor == null) {
                return;
            }

            var snapshot = _sensorParameterManager.GetDataSnapshot(_sensor);
            if (snapshot == null || !snapshot.Any()) {
                return;
            }

            var filePath = OpenFileDialog(TaskTypeEnum.DataSnapshot);
            if (string.IsNullOrEmpty(filePath)) {
                return;
            }

            try {
                using (var writer = new StreamWriter(filePath)) {
                    // The snapshot is written with the CSV culture from
                    // CultureUtils.OriginalCurrentCulture.
                    var config = new CsvConfiguration(CultureUtils.OriginalCurrentCulture);
                    using (var csv = new CsvWriter(writer, config)) {
                        // The class map decides which columns are written and how.
                        csv.Context.RegisterClassMap<SnapshotParameterInfoMap>();
                        await csv.WriteRecordsAsync(snapshot);
                    }
                }

                // The notification's action opens the written file in the system's default
                // application.
                var notificationAction = new NotificationAction(() => {
                    SystemApps.TryOpenInDefaultApplication(filePath, _notificationService);
                }, "Open CSV", true);
                _notificationService.NotifyInfo("Data snapshot saved", $"Click to open \"{filePath}\"",
                    new DisplayOptions(DisplayDuration.For30Seconds), notificationAction);
            }
            catch (Exception e) {
                var message = $"Device snapshot could not be saved to file [{filePath}].";
                Logger.Error($"{message} Exception: {e.Message}");
                await ShowMessageDialog("Attention", message);
            }
        }

        /// <summary>
        /// The request flag is read again on each activation, so the shown state follows the device
        /// when the view returns.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken) {
            if (_isDataStorageUploadAvailable) {
                ReadDataStorageRequestFlag();
            }

            await base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// Sets the plain field, then relies on the DataStorageInfo setter, reached on both paths,
        /// to notify IsDataStorageEnabled.
        /// </summary>
        private void InitializeDataStorage() {
            _isDataStorageUploadAvailable = _sensor.IoddExt.IsSystemCommandSupported(SystemCommand.ParamDownloadStore);
            if (_isDataStorageUploadAvailable) {
                ReadDataStorageRequestFlag();
                return;
            }

            DataStorageInfo = DataStorageNotSupportedMessage;
        }

        /// <summary>
        /// Both converters copy index and settings; the settings dictionaries are passed on as they
        /// are, not cloned.
        /// </summary>
        private List<ParameterSetup> CreateParameterSetups(IEnumerable<VisualParameterSetup> visualSetups) {
            var result = new List<ParameterSetup>();
            foreach (var setup in visualSetups) {
                result.Add(new ParameterSetup(setup.Index, setup.Settings));
            }

            return result;
        }

        private List<VisualParameterSetup> CreateVisualParameterSetups(IEnumerable<ParameterSetup> setups) {
            var result = new List<VisualParameterSetup>();
            foreach (var setup in setups) {
                result.Add(new VisualParameterSetup(setup.Index, setup.Settings));
            }

            return result;
        }

        /// <summary>
        /// Without setups, the imported settings go through confirm-and-apply as an index-0 setup.
        /// With setups, the first setup always takes the imported settings, but a later setup whose
        /// settings match them is selected instead. Example: setups 0, 1 and 2, imported settings
        /// equal to setup 2: setup 0 receives them and setup 2 is confirmed and applied.
        /// </summary>
        private async Task SelectCurrentSetup(Dictionary<string, object> importSettings) {
            if (!HasParameterSetup) {
                await ImportAndSetSelectedSetup(new VisualParameterSetup(0, importSettings));
                return;
            }

            var selectedSetup = ParameterSetups.Skip(1).FirstOrDefault(setup => CheckIfSettingsAreEqual(setup.Settings, importSettings)) ?? ParameterSetups.First();
            ParameterSetups.First().Settings = importSettings;
            await ImportAndSetSelectedSetup(selectedSetup);
        }

        /// <summary>
        /// Any write to the device outside TryApplySettings moves the selection back to the first
        /// setup.
        /// </summary>
        private void Sensor_VariableChangedEvent(object sender, EventArgs e) {
            if (_storingToSensorInProgress) {
                return;
            }
            SelectDefaultSetup();
        }

        /// <summary>
        /// Inserts the setup if its index is new, then selects it with the selection event
        /// suppressed; does nothing without parameter setups.
        /// </summary>
        private void SetSelectedSetup(VisualParameterSetup newSetup) {
            if (!HasParameterSetup) {
                return;
            }

            AddSetupIfNecessary(newSetup);
            _ignoreSelectionChangedEvent = true;
            Set(ref _selectedSetup, newSetup, nameof(SelectedSetup));
            _ignoreSelectionChangedEvent = false;
        }

        /// <summary>
        /// Walks from the end and inserts after the last setup with a smaller index, keeping
        /// indexes ascending. Example: indexes 0, 1, 3 and a new setup 2: index 3 is passed over, 1
        /// is smaller, so 2 goes in at position 2, giving 0, 1, 2, 3.
        /// </summary>
        private void AddSetupIfNecessary(VisualParameterSetup newSetup) {
            var foundSetup = ParameterSetups.FirstOrDefault(s => s.Index == newSetup.Index);
            if (foundSetup == null) {
                // Add new setup sorted by index
                for (var i = ParameterSetups.Count - 1; i >= 0; i--) {
                    if (newSetup.Index > ParameterSetups[i].Index) {
                        ParameterSetups.Insert(i + 1, newSetup);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Self-closing Yes/No dialog; the caller treats only true as consent.
        /// </summary>
        private Task<bool?> AskUserForConfirmation() {
            return ShowMessageDialog("Attention",
                "Do you really want to change the current parameters?",
                DefaultButtons.YesAndNo, true);
        }

        /// <summary>
        /// Runs the write on the thread pool and lets the notification service show progress from
        /// the shared CountProgress and the completion or fault text. A thrown exception is shown
        /// in a dialog and yields false; the in-progress flag is cleared on both paths.
        /// </summary>
        private async Task<bool> TryApplySettings(Dictionary<string, object> settings) {
            if (_sensor == null) {
                return false;
            }

            SetStoringToSensorInProgress(true);

            var progress = new CountProgress();
            var applyTask = Task.Run(() => _sensorParameterManager.ImportParameters(settings, _sensor, progress));
            var taskOptions = new TaskOptions("Applying parameters...", "Parameters are being written to device memory.", progress);
            taskOptions.AddCompletionInfo("Parameters applied", "The parameters have been applied successfully.");
            taskOptions.AddFaultedInfo("Error applying parameters", "Not all parameters could be applied.");
            _notificationService.Notify(applyTask, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

            try {
                await applyTask;
            }
            catch (Exception e) {
                await ShowMessageDialog("Failed to restore parameters", e.Message);
                SetStoringToSensorInProgress(false);
                return false;
            }

            SetStoringToSensorInProgress(false);
            return true;
        }

        private void SetStoringToSensorInProgress(bool isStoringInProgress) {
            _storingToSensorInProgress = isStoringInProgress;
            NotifyOfPropertyChange(nameof(IsParameterSetupChangeAllowed));
        }

        /// <summary>
        /// An empty configuration gets a placeholder setup with index 0 and no settings, so
        /// ParameterSetups.First() in SelectDefaultSetup and SelectCurrentSetup always finds an
        /// entry.
        /// </summary>
        private void LoadAllSetupsInitially() {
            if (!HasParameterSetup) {
                return;
            }

            var sensorParameterConfig =
                _configuration.GetConfig<ParameterConfiguration>(_sensor?.CompatibilityId);
            ParameterSetups = new ObservableCollection<VisualParameterSetup>(CreateVisualParameterSetups(sensorParameterConfig.Setups));
            if (!ParameterSetups.Any()) {
                ParameterSetups.Add(new VisualParameterSetup(0, null));
            }
            // The collection is replaced wholesale, so the view must be told to rebind.
            NotifyOfPropertyChange(nameof(ParameterSetups));

            SelectDefaultSetup();
        }

        /// <summary>
        /// The first setup is the fallback that stands for the device's current parameters.
        /// </summary>
        private void SelectDefaultSetup() {
            if (!HasParameterSetup || _sensor == null) {
                return;
            }

            SetSelectedSetup(ParameterSetups.First());
        }

        /// <summary>
        /// The self-closing dialog is owned by this screen; the plain one goes through
        /// ShowDialogAsync. Both return the dialog result.
        /// </summary>
        private Task<bool?> ShowMessageDialog(string header, string message,
            DefaultButtons buttons = DefaultButtons.Ok, bool shouldSelfClose = false) {
            var dialog = new DialogViewModel(header, message, DialogSize.Small, buttons);
            if (shouldSelfClose) {
                return _windowManager.ShowSelfClosingDialogAsync(this, dialog);
            }

            return _windowManager.ShowDialogAsync(dialog);
        }

        /// <summary>
        /// Opens in the remembered folder and returns null on cancel; the chosen path is stored
        /// back before returning. Import only selects an existing file, export and snapshot may
        /// create one with a default name.
        /// </summary>
        private string OpenFileDialog(TaskTypeEnum taskType) {
            var dialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            var result = false;
            switch (taskType) {
                case TaskTypeEnum.ParameterImport: {
                        result = dialog.OpenSelectFile(false, "Parameter file (*.parameter)|*.parameter|All files (*.*)|*.*");
                        break;
                    }
                case TaskTypeEnum.ParameterExport: {
                        result = dialog.OpenSelectOrCreateFile("*.parameter",
                            "Parameter file (*.parameter)|*.parameter", GetDefaultFileName(taskType));
                        break;
                    }
                case TaskTypeEnum.DataSnapshot: {
                        result = dialog.OpenSelectOrCreateFile("*.csv",
                            "CSV file (*.csv)|*.csv", GetDefaultFileName(taskType));
                        break;
                    }
                default: {
                        throw new ArgumentOutOfRangeException(nameof(taskType), taskType, null);
                    }
            }

            if (!result) {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedPathKey, dialog.Result);
            return dialog.Result;
        }

        /// <summary>
        /// Builds "&lt;time prefix&gt;_&lt;compatibility id&gt;_settings" or "..._dataSnapshot";
        /// the file extension comes from the dialog.
        /// </summary>
        private string GetDefaultFileName(TaskTypeEnum taskType) {
            var timePrefix = DateTime.Now.FormatAsFileNamePrefix();
            switch (taskType) {
                case TaskTypeEnum.ParameterExport: {
                        return $"{timePrefix}_{_sensor.CompatibilityId}_settings";
                    }
                case TaskTypeEnum.DataSnapshot: {
                        return $"{timePrefix}_{_sensor.CompatibilityId}_dataSnapshot";
                    }
                default: {
                        throw new ArgumentOutOfRangeException(nameof(taskType), taskType, null);
                    }
            }
        }

        /// <summary>
        /// Reads from the port with the arguments shown and tests the bit with value 128 in the
        /// first returned byte. Any read failure counts as no active request; an inactive request
        /// clears the info text, which hides it.
        /// </summary>
        private void ReadDataStorageRequestFlag() {
            try {
                var flags = _sensor.Port.PortApi.ReadParameter(3,
                    2,
                    1);
                _isDataStorageUploadRequestActive = (flags[0] & 128) != 0;
            }
            catch {
                _isDataStorageUploadRequestActive = false;
            }
            DataStorageInfo = _isDataStorageUploadRequestActive ? DataStorageActiveRequestMessage : string.Empty;
        }

        /// <summary>
        /// Compares the JSON text, so equality depends on entry order and value formatting, not
        /// only on the keys and values present.
        /// </summary>
        private static bool CheckIfSettingsAreEqual(Dictionary<string, object> dict1, Dictionary<string, object> dict2) {
            var json1 = JsonConvert.SerializeObject(dict1);
            var json2 = JsonConvert.SerializeObject(dict2);
            return json1.Equals(json2);
        }

    }
}
