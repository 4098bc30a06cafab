/*
 * Saves a flex sensor's parameters to a parameter file or a PDF, and restores a parameter file
 * back onto the device, as one group in the device configuration UI. UpdateCurrentItem must run
 * first: it sets the shared _flexDevice, which almost every other method reads. Export checks that
 * no variables have pending local changes, asks for a path, and builds the file or PDF on a
 * background task that a notification follows. Import reads the setup with index 1 on a background
 * task and checks it against the device. It then asks for confirmation, reports ids that do not
 * match, and writes values under a modal progress dialog. Separately, the group subscribes to the
 * device's uninitialized auto-sync variables, so IsWaitingForSensorInitialization is refreshed as
 * they initialize.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Exceptions;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.MetaData;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using static MoreLinq.Extensions.ForEachExtension;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    /// <summary>
    /// A group view model that reacts to the selected tab and to device access restriction; both
    /// callbacks write the same IsVisible, so whichever ran last decides visibility.
    /// </summary>
    public class StoreAndRestoreGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab,
        IHaveDeviceAccessRestriction
    {
        private static readonly ILogger Logger = Logger<StoreAndRestoreGroupViewModel>.Create();

        /// <summary>
        /// Key for the last used folder, shared by the import, export and PDF file dialogs, so each
        /// one starts where the previous one ended.
        /// </summary>
        private const string LastUsedPathKey = "General.ParameterImportExport";

        /// <summary>
        /// Reserved settings key under which the variable setup stores
        /// FlexDeviceCompatibilityInformation; it is not a device variable, so the unknowns check
        /// and the write loop both skip it.
        /// </summary>
        private const string CompatibilityInfoKey = "FlexDeviceCompatibilityInformation";

        private readonly IConfigurationService _configurationService;
        private readonly IContextManager _contextManager;
        private readonly IDeviceModelManager _deviceModelManager;
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// The largest possible int, so no other group can have a greater sorting index.
        /// </summary>
        public override int SortingIndex => int.MaxValue;
        public override string DisplayName => GroupTitles.SaveAndRestoreParameters;

        /// <summary>
        /// Device shown in the current item; null until UpdateCurrentItem sees an IFlexSensor, and
        /// GetWritableVariables dereferences it without a null check.
        /// </summary>
        private IFlexSensor _flexDevice;

        /// <summary>
        /// Keeps the injected services; the notification service and window manager come from
        /// coreServices rather than being injected directly.
        /// </summary>
        public StoreAndRestoreGroupViewModel(ICoreServices coreServices, ILastUsedPathsService lastUsedPathsService,
        IDeviceModelManager deviceModelManager, IConfigurationService configurationService, IContextManager contextManager)
        {
            _lastUsedPathsService = lastUsedPathsService;
            _deviceModelManager = deviceModelManager;
            _configurationService = configurationService;
            _contextManager = contextManager;

            _notificationService = coreServices.NotificationService;
            _windowManager = coreServices.WindowManager;
        }
        
        /// <summary>
        /// True while any auto-sync plain variable of the device is still uninitialized; with no
        /// device it is false, because GetUninitializedVariables then yields an empty sequence.
        /// </summary>
        public bool IsWaitingForSensorInitialization => GetUninitializedVariables().Any();

        /// <summary>
        /// Chooses the file filter and dialog kind in OpenFileDialog.
        /// </summary>
        private enum TaskTypeEnum
        {
            ParameterImport,
            ParameterExport,
            Pdf

        }
        /// <summary>
        /// A tab that does not implement IHaveMenuTreeType, or whose tree type is anything other
        /// than Configuration, hides the group.
        /// </summary>
        public void SetTab(ITabItem tab)
        {
            IsVisible = tab is IHaveMenuTreeType a && a.MenuTreeType == MenuTreeType.Configuration;
        }

        public void RestrictDeviceAccess(bool isRestricted)
        {
            IsVisible = !isRestricted;
        }

        /// <summary>
        /// Applies only when the item is a flex sensor and the document derives from some
        /// DeviceDocBaseViewModel&lt;T&gt;.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return item.ItemModel is IFlexSensor && IsDeviceDocBaseViewModel(doc);
        }

        /// <summary>
        /// Items that are not flex sensors leave _flexDevice and the variable subscriptions
        /// untouched.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (!(item.ItemModel is IFlexSensor sensor))
            {
                return;
            }

            // Handlers are removed from the previous device's still-uninitialized variables before
            // the field changes; variables that already initialized detached themselves in
            // UninitializedVariableOnStateChanged.
            UnsubscribeFromUninitializedVariables();
            _flexDevice = sensor;
            SubscribeToUninitializedVariables();

            // Raised so the UI re-reads the waiting state for the newly selected device.
            NotifyOfPropertyChange(nameof(IsWaitingForSensorInitialization));
        }

        /// <summary>
        /// Runs prerequisite checks, then the file dialog, then the export task; cancelling either
        /// step returns without doing anything.
        /// </summary>
        public async Task Export()
        {
            if (!await CheckPrerequisitesForExport())
            {
                return;
            }

            // Null when the user cancels the dialog.
            var filePath = OpenFileDialog(TaskTypeEnum.ParameterExport);
            if (filePath.IsNullOrEmpty())
            {
                return;
            }

            // The task is started before the notification is created so the notification can
            // follow its completion or fault.
            var task = ExportValuesFromDeviceToParameterFile(filePath);

            ShowExportNotification(task, filePath);
            try
            {
                // The user already sees failures through the notification's faulted info, so the
                // exception is only logged here.
                await task;
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Could not export parameter values");
            }
        }

        /// <summary>
        /// Same flow as Export, but it writes a PDF and opens it afterwards.
        /// </summary>
        public async Task ExportPdf()
        {
            if (!await CheckPrerequisitesForExport())
            {
                return;
            }

            var filePath = OpenFileDialog(TaskTypeEnum.Pdf);
            if (filePath.IsNullOrEmpty())
            {
                return;
            }

            var task = ExportValuesFromDeviceToPdf(filePath);

            ShowExportNotification(task, filePath);
            try
            {
                await task;
                // Reached only after the export task completed; if opening the file throws, that
                // is caught and logged as well.
                OpenPdf(filePath);
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Could not export parameter values");
            }
        }

        /// <summary>
        /// Import order: prerequisite check, file dialog, read and confirm, unknowns check, then
        /// the write under a modal dialog.
        /// </summary>
        public async Task Import()
        {
            if (!CheckPrerequisitesForImport())
            {
                return;
            }

            var filePath = OpenFileDialog(TaskTypeEnum.ParameterImport);
            if (filePath.IsNullOrEmpty())
            {
                return;
            }

            (var success, var parameterSetup) = await TryReadParameterSetup(filePath);
            // False when reading or the compatibility check failed (already notified inside
            // TryReadParameterSetup), or when the user did not confirm.
            if (!success)
            {
                return;
            }

            // A mismatch between file ids and device ids only needs extra confirmation; it does
            // not block the import.
            if (AnyUnknownsInParameterSetup(parameterSetup, out string errorMessage))
            {
                var result = await ConfirmImportAfterUnknownsAreFound(errorMessage);
                // A null result, such as a dialog closed without a button, counts as Cancel.
                if (result is not true)
                {
                    return;
                }
            }

            try
            {
                // One progress object is shared by the background writer, which reports into it,
                // and the modal dialog, which displays it.
                var progress = new StringProgress();
                var writeTask = WriteValuesToDevice(parameterSetup, progress);

                // Not awaited; the dialog cannot be closed from the UI and is tied to writeTask.
                ShowModalDialogForImport(progress, writeTask);

                // Exceptions from the write task surface here and become an error notification,
                // with a user-friendly message when one is available.
                await writeTask;

                _notificationService.NotifySuccess("Parameter restore complete", $"Parameters have been successfully restored",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }
            catch (Exception e)
            {
                _notificationService.NotifyError("Parameter restore failed", GetRestoreFailedDetails(e),
                    new DisplayOptions(DisplayDuration.For30Seconds));
                Logger.Warning(e, "Could not import parameter values");
            }
        }

        /// <summary>
        /// Compares writable device variable ids with file keys. Example: if Diff yields leftOnly
        /// [A] and rightOnly [D, E], the text reads "There were 2 variables from the import file
        /// that were not found on the device." followed by "Variable from device with id A not
        /// found in import file.".
        /// </summary>
        private bool AnyUnknownsInParameterSetup(ParameterSetup parameterSetup, out string errorMessage)
        {
            errorMessage = string.Empty;

            var variableListFromDevice = GetWritableVariables().Select(x => x.Id);
            // The HashSet removes duplicate keys, and the compatibility key is excluded because it
            // never matches a device variable.
            var variableListFromImportFile =
                (new HashSet<string>(parameterSetup.Settings.Select(x => x.Key))).Except(new[] { CompatibilityInfoKey });

            (var leftOnly, var rightOnly, _) = variableListFromDevice.Diff(variableListFromImportFile);

            List<string> messagesToShow = new List<string>();

            if (rightOnly.Length == 1)
            {
                messagesToShow.Add($"Variable from import file with id {rightOnly[0]} not found on device.");
            }
            if (rightOnly.Length > 1)
            {
                messagesToShow.Add($"There were {rightOnly.Length} variables from the import file that were not found on the device.");
            }

            if (leftOnly.Length == 1)
            {
                messagesToShow.Add($"Variable from device with id {leftOnly[0]} not found in import file.");
            }
            if (leftOnly.Length > 1)
            {
                messagesToShow.Add($"There were {leftOnly.Length} variables from the device not found in the import file.");
            }

            // No messages means the ids match; the method returns false and errorMessage stays
            // empty.
            if (messagesToShow.None())
            {
                return false;
            }
            else
            {
                // Lines are joined with newlines and used as the body of the confirmation dialog.
                errorMessage = string.Join(Environment.NewLine, messagesToShow);
                return true;
            }
        }

        /// <summary>
        /// Takes the plain variables (Item2) and keeps those that are uninitialized and
        /// auto-synced; a null device yields an empty sequence instead of null.
        /// </summary>
        private IEnumerable<ISensorVariable> GetUninitializedVariables() => _flexDevice?.Variables
            .ExtractCompositeAndPlainVariables().Item2
            .Where(x => x.IsUninitialized() && x.IsAutoSync()) ?? Enumerable.Empty<ISensorVariable>();

        private void SubscribeToUninitializedVariables()
        {
            // Each matching variable reports state changes to one shared handler.
            GetUninitializedVariables().ForEach(x => x.StateChanged += UninitializedVariableOnStateChanged);
        }

        private void UnsubscribeFromUninitializedVariables()
        {
            GetUninitializedVariables().ForEach(x => x.StateChanged -= UninitializedVariableOnStateChanged);
        }

        /// <summary>
        /// Sender is the variable whose state changed; non-variable senders are ignored.
        /// </summary>
        private void UninitializedVariableOnStateChanged(object sender, VariableStateChangedEventArgs e)
        {
            if (!(sender is ISensorVariable sensorVariable))
            {
                return;
            }

            // Still uninitialized, so the subscription stays until a later change initializes it.
            if (sensorVariable.IsUninitialized())
            {
                return;
            }

            // Each variable detaches itself once it has initialized, so it refreshes
            // IsWaitingForSensorInitialization only on that change.
            sensorVariable.StateChanged -= UninitializedVariableOnStateChanged;
            NotifyOfPropertyChange(nameof(IsWaitingForSensorInitialization));
        }

        /// <summary>
        /// Asks for general consent before writing; the caller treats only a true result as
        /// consent, and a dialog closed without a button gives null.
        /// </summary>
        private async Task<bool?> ConfirmImport(ParameterSetup parameterSetup)
        {
            var dialogViewModel = new DialogViewModel("Confirm parameter import",
                "Are you sure you want to write all parameter values from the selected file to the device? " +
                "Any local changes will be overwritten.",
                DialogSize.Medium, DefaultButtons.None);

            dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Yes, import parameters",
                null,
                true, null));

            dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Cancel",
                null,
                false));

            var result = await _windowManager.ShowDialogAsync(dialogViewModel);
            return result;
        }

        /// <summary>
        /// Shows the unknown-id message from AnyUnknownsInParameterSetup with "Import anyway" and
        /// "Cancel" buttons; as elsewhere, only true continues.
        /// </summary>
        private async Task<bool?> ConfirmImportAfterUnknownsAreFound(string unknownErrorMessage)
        {
            var dialogViewModel = new DialogViewModel("Confirm parameter import",
                unknownErrorMessage,
                DialogSize.Medium, DefaultButtons.None);

            dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Import anyway",
                null,
                true, null));

            dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Cancel",
                null,
                false));

            var result = await _windowManager.ShowDialogAsync(dialogViewModel);
            return result;
        }

        /// <summary>
        /// Export reads only variables in SyncWithDevice state, so pending local changes are
        /// offered for revert first, and error states need explicit consent.
        /// </summary>
        private async Task<bool> CheckPrerequisitesForExport()
        {
            // Materialized once so both checks and the revert loop use the same set of variables.
            var variables = GetWritableVariables().ToList();

            if (variables.Any(x => x.State.Type == VariableState.LocallyChanged))
            {
                var dialogViewModel = new DialogViewModel("Confirm revert before export",
                    "Parameter export requires all pending changes to be reverted. Do you want to revert the changes and proceed?",
                    DialogSize.Medium, DefaultButtons.None);

                dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Revert and proceed",
                    null,
                    true, null));

                dialogViewModel.DialogButtonDefinitions.Add(new DialogButtonDefinition("Cancel",
                    null,
                    false));

                var result = await _windowManager.ShowDialogAsync(dialogViewModel);

                // A closed dialog (null) or Cancel (false) stops the export.
                if (!result.HasValue || !result.Value)
                {
                    return false;
                }

                // Reverts only the locally changed variables by reading them back from the device.
                variables.Where(x => x.State.Type == VariableState.LocallyChanged).ForEach(x => x.ReadFromDevice());
            }

            // Checked after the revert step, on the states the variables have at this point.
            if (variables.Any(x => x.State.Type == VariableState.Error))
            {
                var dialogViewModel = new DialogViewModel("Export in spite of errors?",
                   "Some variables are in an error state. Do parameter export anyway?",
                   DialogSize.Medium, DefaultButtons.YesAndNo);

                var result = await _windowManager.ShowDialogAsync(dialogViewModel);

                if (!result.HasValue || !result.Value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true, so Import always goes on to the file dialog.
        /// </summary>
        private bool CheckPrerequisitesForImport()
        {
            return true;
        }

        private void ShowExportNotification(Task task, string filePath)
        {
            // The FileInfo gives the folder and file name that the "Open folder" action uses
            // later.
            var exportFileInfo = new FileInfo(filePath);
            var taskOptions = new TaskOptions("Saving device parameters", "Running configuration...");

            taskOptions.AddFaultedInfo("Saving parameters failed", "Error while saving parameters.",
                null, NotificationType.Error);
            // The action opens the explorer at the directory returned by GetFirstExistentDirectory
            // for the file's folder, passing the file name.
            taskOptions.AddCompletionInfo("Saving parameters complete", $"Parameters have been saved to {filePath}",
                new NotificationAction(() => SystemApps.OpenInWindowsExplorer(DirectoryEx.GetFirstExistentDirectory(exportFileInfo.DirectoryName), exportFileInfo.Name)
                        , "Open folder"));
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));
        }

        /// <summary>
        /// GetBaseException gives the innermost exception; only when that exception carries a
        /// user-friendly message is the message shown, otherwise a generic text is used.
        /// </summary>
        private string GetRestoreFailedDetails(Exception exception)
        {
            if (exception?.GetBaseException() is ExceptionWithUserFriendlyMessage baseException)
            {
                return baseException.Message;
            }

            return $"Error during parameter restore.";
        }

        /// <summary>
        /// Returns (true, setup) only when reading, the compatibility check and the confirmation
        /// all succeed; every failure path notifies the user and returns (false, null).
        /// </summary>
        private async Task<(bool success, ParameterSetup parameterSetup)> TryReadParameterSetup(string filePath)
        {
            try
            {
                // File parsing and the compatibility check run on the thread pool; their
                // exceptions are rethrown at this await and reach the catch blocks below.
                var parameterSetup = await Task.Run(() =>
                {
                    // Only the setup with index 1 is restored, which is the variable-id setup
                    // written by ExportValuesFromDeviceToParameterFile; if none exists, First
                    // throws and the general catch reports "Couldn't read parameter file".
                    var setup =  _configurationService.Import<ParameterConfiguration>(filePath).Setups.First(x => x.Index == 1);
                    CheckCompatibility(_flexDevice, setup);
                    return setup;
                });

                // Runs after the background read, on the context that called
                // TryReadParameterSetup.
                var confirmed = await ConfirmImport(parameterSetup);
                return confirmed is true ?
                    (true, parameterSetup) :
                    (false, null);
            }
            catch (ConfigurationCorruptException exception)
            {
                Logger.Warning(exception, "Import of parameter file failed. Hash check failed");

                _notificationService.NotifyWarning("Parameter import failed",
                    $"Parameter file seems to be corrupt. Can not import values without risk of damaging the sensor.",
                    new DisplayOptions(DisplayDuration.For30Seconds));

                return (false, null);
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Error reading/evaluating parameter setup file");

                // Friendly messages, such as those thrown by CheckCompatibility, are shown as they
                // are.
                var message = e is ExceptionWithUserFriendlyMessage baseException ? baseException.Message : "Couldn't read parameter file";

                _notificationService.NotifyError("Parameter import failed", message, new DisplayOptions(DisplayDuration.For30Seconds));

                return (false, null);
            }
        }

        /// <summary>
        /// Sets file values on the matching variables on a background task, then writes changed
        /// ones to the device through the deferred handler or one by one.
        /// </summary>
        private Task WriteValuesToDevice(ParameterSetup parameterSetup, StringProgress progress)
        {
            return Task.Run(async () =>
            {
                progress.Report($"Writing parameter values...");

                var settings = parameterSetup.Settings;

                // Ids are unique here because GetWritableVariables applies DistinctBy, so
                // ToDictionary cannot fail on duplicate keys.
                var sensorVariables = GetWritableVariables().ToDictionary(x => x.Id, x => x);

                foreach ((string key, object value) in settings)
                {
                    if (key == CompatibilityInfoKey)
                    {
                        continue;
                    }

                    // Keys with no writable variable are ignored; AnyUnknownsInParameterSetup
                    // already reported them.
                    if (sensorVariables.TryGetValue(key, out var sensorVariable))
                    {
                        // The first rejected value throws, which stops the loop before anything is
                        // written to the device and fails the import.
                        if (!sensorVariable.SetValue(value))
                        {
                            throw new Exception($"Couldn't set value on variable " + sensorVariable.Id);
                        }
                    }
                }

                // write changes to the device
                if (sensorVariables.Values.None(x => x.State.Type == VariableState.LocallyChanged))
                {
                    // If no variable ended up LocallyChanged, nothing is written and the task ends
                    // successfully.
                    progress.Report($"No changes to write.");
                    return;
                }

                // A model with a deferred change handler writes all pending changes in one call;
                // without a model or such a handler, variables are written individually.
                var model = _deviceModelManager.GetDeviceModelFor(_flexDevice);
                if (model?.ParameterValueChangeHandler is IDeferredParameterValueChangeHandler changeHandler)
                {
                    await changeHandler.WritePendingChanges(progress);
                }
                else
                {
                    WriteNonDeferredVariables(sensorVariables.Values, progress);
                }

                progress.Report($"Finished");
            });
        }

        /// <summary>
        /// Example: with three changed variables it reports "Writing changed variables: 1/3", then
        /// 2/3 and 3/3, writing each one after its report.
        /// </summary>
        private void WriteNonDeferredVariables(IEnumerable<ISensorVariable> sensorVariables, StringProgress progress)
        {
            // Snapshotted to an array so the count in the messages stays fixed while writes change
            // variable states.
            var variablesToWrite = sensorVariables.Where(x => x.State.Type == VariableState.LocallyChanged).ToArray();
            for (var i = 0; i < variablesToWrite.Length; i++)
            {
                progress.Report($"Writing changed variables: {i + 1}/{variablesToWrite.Length}");
                variablesToWrite[i].WriteToDevice();
            }

            progress.Report($"Finished writing changed variables.");
        }

        /// <summary>
        /// Shows a progress dialog for the device that the user cannot close; its closing is tied
        /// to the task, and the call is not awaited.
        /// </summary>
        private void ShowModalDialogForImport(StringProgress progress, Task task)
        {
            var closer = new TaskDialogViewModel("Restoring device parameters", "This procedure may take a while.",
                progress, task)
            {
                DisableClosingFromUi = true,
            };

            _windowManager.ShowSelfClosingDialogAsync(_flexDevice, closer);
        }

        /// <summary>
        /// Checks, in order: the compatibility entry exists, it has the expected type, its
        /// compatibility id equals the sensor's, and the identity variable values match; each
        /// failure throws an ExceptionWithUserFriendlyMessage.
        /// </summary>
        private void CheckCompatibility(IFlexSensor sensor, ParameterSetup parameterSetup)
        {
            // check compatibility id
            if (!parameterSetup.Settings.TryGetValue(CompatibilityInfoKey, out var compatibilityOject))
            {
                throw new ExceptionWithUserFriendlyMessage("Corrupt parameter file (no compatibility ID)");
            }

            if (!(compatibilityOject is FlexDeviceCompatibilityInformation compatibilityInformationFromFile))
            {
                throw new ExceptionWithUserFriendlyMessage("Corrupt parameter file (can't parse compatibility ID)");
            }

            if (sensor.CompatibilityId != compatibilityInformationFromFile.CompatibilityId)
            {
                throw new ExceptionWithUserFriendlyMessage("Incompatible parameter file for this device.");
            }

            // The returned message names the first identity variable whose value differs from the
            // file.
            if (IdentityVariableValuesDifferFromDevice(sensor, compatibilityInformationFromFile,
                    out var errorMessage))
            {
                throw new ExceptionWithUserFriendlyMessage(
                    errorMessage +
                    " Please make sure that the device type specified in the import file matches the connected device.");
            }
        }

        /// <summary>
        /// Returns false with a null dictionary when the device has no model; the export then
        /// leaves out setup 0.
        /// </summary>
        private bool TryGetDeviceModelParameterValuesDict(out Dictionary<string, object> parameterValuesDict)
        {
            parameterValuesDict = null;

            var deviceModel = _deviceModelManager.GetDeviceModelFor(_flexDevice);
            if (deviceModel is null)
            {
                return false;
            }

            var parameterDescriptions = deviceModel.GetAllParameters();
            // Parameters with an empty or null title are skipped, because the title is used as the
            // key.
            parameterValuesDict = GetParameterDictionary(parameterDescriptions.Where(x => !x.Title.IsNullOrEmpty()));
            return true;
        }
        
        /// <summary>
        /// Uses display titles as keys and adds a numbered suffix for repeats: three parameters
        /// titled "Gain" become "Gain", "Gain (1)" and "Gain (2)", because the suffix counter
        /// restarts at 1 for each parameter and counts up until a free key is found.
        /// </summary>
        private Dictionary<string, object> GetParameterDictionary(IEnumerable<IDeviceParameter> parameters)
        {
            var parameterValuesDict = new Dictionary<string, object>();

            foreach (var parameterDescription in parameters)
            {
                string key = parameterDescription.Title;
                int designatorNumber = 1;
                while (parameterValuesDict.ContainsKey(key))
                {
                    key = parameterDescription.Title + $" ({designatorNumber++})";
                }

                parameterValuesDict.Add(key, SanitizeSpaces(parameterDescription.GetDisplayValue()));
            }

            return parameterValuesDict;
        }

        /// <summary>
        /// Keys by FullTitle without de-duplication, so two entries with the same FullTitle make
        /// Add throw and fail the export.
        /// </summary>
        private Dictionary<string, object> GetParameterDictionaryForPdf(IEnumerable<FlexParameterExportObject> parameters)
        {
            var parameterValuesDict = new Dictionary<string, object>();

            foreach (var parameterDescription in parameters)
            {
                string key = parameterDescription.FullTitle;
                parameterValuesDict.Add(key, parameterDescription.Value);
            }

            return parameterValuesDict;
        }
        
        /// <summary>
        /// Exports only variables in SyncWithDevice state, keyed by id, plus the compatibility
        /// entry that CheckCompatibility later requires on import.
        /// </summary>
        private Dictionary<string, object> GetSensorVariableValuesDict()
        {
            if (_flexDevice is null)
            {
                throw new ArgumentNullException(nameof(_flexDevice));
            }

            var settings = GetSyncWritableVariables().ToDictionary(x => x.Id, x => x.GetValue());

            var identityVariables = GetIdentityVariables(_flexDevice);
            // Stores the compatibility id together with the identity variables, so a file can be
            // matched to the device it came from.
            settings.Add(CompatibilityInfoKey, new FlexDeviceCompatibilityInformation(_flexDevice.CompatibilityId, identityVariables));

            return settings;
        }

        /// <summary>
        /// Takes from the flat variable list every variable flagged with identity metadata, whether
        /// or not it is writable.
        /// </summary>
        private static List<ISensorVariable> GetIdentityVariables(IFlexSensor flexDevice)
        {
            return flexDevice.GetFlatListOfVariables().Where(x => x.Item.GetValue<IsIdentityFlagMetaData, bool>()).ToList();
        }

        /// <summary>
        /// Returns true at the first identity variable whose device value differs from the file's
        /// value; later pairs are then not compared.
        /// </summary>
        private static bool IdentityVariableValuesDifferFromDevice(IFlexSensor sensor,
            FlexDeviceCompatibilityInformation compatibilityInformationFromFile,
            out string errorMessage)
        {
            errorMessage = string.Empty;

            foreach (var identityVariablePair in compatibilityInformationFromFile.IdentityVariables)
            {
                // A file identity variable the device does not have is skipped. Later identity
                // variables are still compared.
                if (!sensor.TryFindVariable(identityVariablePair.VariableId, out var sensorVariable))
                {
                    // if the variable is not there we help the user without showing an error message
                    continue;
                }

                // ValueEquals compares the current device value with the value recorded in the
                // file.
                if (!sensorVariable.ValueEquals(identityVariablePair.Value))
                {
                    errorMessage = $"{sensorVariable.Id} of file does not match the device.";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writable variables whose state is SyncWithDevice, which is the set the parameter file
        /// stores.
        /// </summary>
        private IEnumerable<ISensorVariable> GetSyncWritableVariables()
        {
            return GetWritableVariables().Where(x => x.State.Type == VariableState.SyncWithDevice);
        }

        /// <summary>
        /// Plain variables that can be both read and written, excluding the variable flagged as
        /// config-successful; DistinctBy keeps the first variable for each id.
        /// </summary>
        private IEnumerable<ISensorVariable> GetWritableVariables()
        {
            return _flexDevice.Variables.ExtractCompositeAndPlainVariables().Item2
                .Where(x => x.IsWritable && x.IsReadable && IsNotConfigSuccessfulVariable(x))
                .DistinctBy(y => y.Id);
        }

        private static bool IsNotConfigSuccessfulVariable(ISensorVariable sensorVariable)
        {
            return !sensorVariable.Item.GetValue<ConfigSuccessfulVariableFlagMetaData, bool>();
        }

        /// <summary>
        /// Throws when no device is selected; otherwise returns the visible parameters as a list.
        /// </summary>
        private IEnumerable<FlexParameterExportObject> GetAddonVisibleVariables()
        {
            if (_flexDevice is null)
            {
                throw new ArgumentNullException(nameof(_flexDevice));
            }

            var exportObjects = GetParametersFromVisibleGroups();
            return exportObjects.ToList();
        }

        /// <summary>
        /// Visible groups are collected first, then exporting documents; because entries are
        /// de-duplicated by title and context title, the first entry wins.
        /// </summary>
        private IEnumerable<FlexParameterExportObject> GetParametersFromVisibleGroups()
        {
            var exportObjectList = new List<FlexParameterExportObject>();

            foreach (var groupVm in _contextManager.GroupsInContext)
            {
                if (groupVm is not IHaveDeviceGroupComponents groupComponents)
                {
                    continue;
                }

                // Groups that do not derive from GroupContentViewModelBase, are hidden, or sit on
                // the alternative pane are left out.
                var groupVmBase = groupVm as GroupContentViewModelBase;
                if (groupVmBase is null || !groupVmBase.IsVisible || groupVm.IsOnAlternativePane)
                {
                    continue;
                }
                
                var components = GetDeviceGroupComponents(groupComponents);
                foreach (var screen in components)
                {
                    // A component that provides its own export info is handled through it, even if
                    // it also derives from DeviceGroupComponentBase.
                    if (screen is IHaveParameterExportInfo exportInfoAvailable)
                    {
                        AddExportObjectToList(exportObjectList, exportInfoAvailable, groupVmBase.DisplayName);
                        continue;
                    }

                    if (screen is DeviceGroupComponentBase componentBase)
                    {
                        AddExportObjectToList(exportObjectList, componentBase, groupVmBase.DisplayName);
                        continue;
                    }
                }
            }

            // For documents, the context title is the document's display name, and entries already
            // collected under the same title and context are skipped.
            foreach (var docVm in _contextManager.DocsInContext)
            {
                if (docVm is not ICanExportParameters exporter)
                {
                    continue;
                }

                foreach (var variable in exporter.GetExportParameters())
                {
                    if (exportObjectList.Any(x => x.Title.Equals(variable.Title) && x.ContextTitle.Equals(exporter.DisplayName)))
                    {
                        continue;
                    }

                    exportObjectList.Add(new FlexParameterExportObject(variable.Title, SanitizeSpaces(variable.GetDisplayValue()), exporter.DisplayName));
                }
            }

            return exportObjectList;
        }

        /// <summary>
        /// Collects the screens that are actually visible in a group: top-level ones, children of
        /// visible containers, and members of visible containers, but never the container view
        /// models themselves.
        /// </summary>
        private List<IScreen> GetDeviceGroupComponents(IHaveDeviceGroupComponents groupComponents)
        {
            List<IScreen> components = new List<IScreen>();
            // Components must be loaded for the device before the collections below are read.
            groupComponents.EnsureComponentsAreLoaded(_flexDevice);

            components.AddRange(groupComponents.DeviceGroupComponents.Where(x =>
                x is Screen s && s.Parent == null && x is not IDeviceGroupComponentsContainerViewModel));

            // Adds screens whose parent is a visible container.
            components.AddRange(
                groupComponents.DeviceGroupComponents.Where(x => x is Screen s && s.Parent is IDeviceGroupComponentsContainerViewModel i && i.IsVisible));
            
            foreach (var container in groupComponents.DeviceGroupComponentContainers.Where(x => x.IsVisible))
            {
                foreach (var screen in container.DeviceGroupComponents)
                {
                    // Contains prevents adding a screen already collected in the previous step.
                    if (screen is not IDeviceGroupComponentsContainerViewModel && !components.Contains(screen))
                    {
                        components.Add(screen);
                    }
                }
            }

            // Hidden components are removed at the end, whichever route added them.
            components.RemoveAll(x => x is DeviceGroupComponentBase compBase && !compBase.IsVisible);

            return components;
        }

        /// <summary>
        /// Returns the chosen path and remembers it for the next dialog, or returns null when the
        /// dialog reports no success.
        /// </summary>
        private string OpenFileDialog(TaskTypeEnum taskType)
        {
            var dialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            bool success;

            switch (taskType)
            {
                case TaskTypeEnum.ParameterImport:
                    // Import also allows any file type; the file's contents are validated later.
                    success = dialog.OpenSelectFile(false, "Parameter file (*.parameter)|*.parameter|All files (*.*)|*.*");
                    break;
                case TaskTypeEnum.ParameterExport:
                    // Export proposes a default file name built from the device's compatibility
                    // id.
                    success = dialog.OpenSelectOrCreateFile("*.parameter",
                        "Parameter file (*.parameter)|*.parameter", GetDefaultFileName(_flexDevice.CompatibilityId)
                    );
                    break;
                case TaskTypeEnum.Pdf:
                    success = dialog.OpenSelectOrCreateFile("*.pdf",
                        "Pdf file (*.pdf)|*.pdf", GetDefaultFileName(_flexDevice.CompatibilityId)
                    );
                    break;
                default:
                    // Reached only for a value outside the three enum members.
                    throw new ArgumentOutOfRangeException(nameof(taskType), taskType, null);
            }

            if (!success)
            {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedPathKey, dialog.Result);
            return dialog.Result;
        }

        /// <summary>
        /// Joins a prefix built from the current time, the given device information and
        /// "_settings".
        /// </summary>
        private string GetDefaultFileName(string deviceInformation)
        {
            return $"{DateTime.Now.FormatAsFileNamePrefix()}_{deviceInformation}_settings";
        }

        /// <summary>
        /// Builds up to three setups: 0 holds model parameter display values (only when a model
        /// exists), 1 holds variable values plus the compatibility entry that import reads, and 2
        /// holds the visible parameters that also go into the PDF.
        /// </summary>
        private Task ExportValuesFromDeviceToParameterFile(string filePath)
        {
            return Task.Run(() =>
            {
                var setups = new List<ParameterSetup>();

                if (TryGetDeviceModelParameterValuesDict(out var parameterDescriptionValuesDict))
                {
                    setups.Add(new ParameterSetup(0, parameterDescriptionValuesDict));
                }
                
                setups.Add(new ParameterSetup(1, GetSensorVariableValuesDict()));

                var exportObjectsList = GetAddonVisibleVariables().ToList();
                var addonVisibleParameterValuesDict = GetParameterDictionaryForPdf(exportObjectsList);
                setups.Add(new ParameterSetup(2, addonVisibleParameterValuesDict));

                var configuration = new ParameterConfiguration
                {
                    Setups = setups
                };

                _configurationService.Export(configuration, filePath);
            });
        }

        /// <summary>
        /// The PDF contains only the visible group and document parameters, gathered and rendered
        /// on a background task.
        /// </summary>
        private Task ExportValuesFromDeviceToPdf(string filePath)
        {
            return Task.Run(() =>
            {
                var addonVisibleParameters = GetAddonVisibleVariables().ToList();

                ExportAddonVisibleParameterToPdf(addonVisibleParameters, filePath);
            });
        }

        private static void OpenPdf(string filePath)
        {
            // UseShellExecute opens the file with the application the shell associates with its
            // type.
            var processInfo = new ProcessStartInfo(filePath) { UseShellExecute = true };
            Process.Start(processInfo);
        }

        private void ExportAddonVisibleParameterToPdf(IEnumerable<FlexParameterExportObject> addonVisibleParameters, string filePath)
        {
            var pdfCreater = new PdfExportHandler();
            pdfCreater.CreatePdfDocumentation(_flexDevice, addonVisibleParameters, filePath);
        }

        /// <summary>
        /// Skips entries that cannot be exported and entries already listed under the same title
        /// and context.
        /// </summary>
        private static void AddExportObjectToList(List<FlexParameterExportObject> exportObjectList, IHaveParameterExportInfo exportInfo, string contextTitle)
        {
            if (!exportInfo.CanBeExported) return;
            if (exportObjectList.Any(x => x.Title.Equals(exportInfo.ExportableDisplayName) && x.ContextTitle.Equals(contextTitle)))
                return;

            exportObjectList.Add(new FlexParameterExportObject(exportInfo.ExportableDisplayName, SanitizeSpaces(exportInfo.ExportableDisplayValue), contextTitle));
        }

        /// <summary>
        /// Hidden components and components without a parameter are skipped; the title is the
        /// description text, or the parameter title when there is none.
        /// </summary>
        private static void AddExportObjectToList(List<FlexParameterExportObject> exportObjectList, DeviceGroupComponentBase compBase, string contextTitle)
        {
            if (!compBase.IsVisible) return;

            if (compBase.Parameter != null && !exportObjectList.Any(x => x.Title.Equals(compBase.DescriptionText ?? compBase.Parameter.Title) && x.ContextTitle.Equals(contextTitle)))
            {
                string value = GetParameterValue(compBase);
                exportObjectList.Add(new FlexParameterExportObject(compBase.DescriptionText ?? compBase.Parameter.Title, SanitizeSpaces(value), contextTitle));
            }
        }

        /// <summary>
        /// Picks the display text by component kind: the selected combo item's title (falling back
        /// to the parameter's display value), Enabled or Disabled for toggles, a formatted mapped
        /// number with its unit, or the plain display value.
        /// </summary>
        private static string GetParameterValue(DeviceGroupComponentBase compBase)
        {
            if (compBase is DeviceGroupTextAndComboBoxViewModel c)
            {
                return c.ComboBoxVm.SelectedItem?.Title ?? compBase.Parameter.GetDisplayValue();
            }

            if (compBase is DeviceGroupTextAndToggleSwitchViewModel t)
            {
                if (!t.IsToggleChecked) return "Disabled";
                else return "Enabled";
            }

            if (compBase.Parameter is IHaveDisplayMappingFunction mappingFunction)
            {
                // The mapped value is formatted with the numeric parameter's number format and 15
                // as the last argument, followed by the unit's description.
                return $"{CultureUtils.ToNumberString(mappingFunction.MapInternalValueToDisplay(), ((INumericParameter)compBase.Parameter).NumberFormat, 15)} {((IHaveUnit)compBase.Parameter)?.Unit.GetDescription()}";
            }

            return compBase.Parameter.GetDisplayValue();
        }

        /// <summary>
        /// Walks the document type and its base types, matching any closed form of
        /// DeviceDocBaseViewModel&lt;T&gt;; a null document gives false.
        /// </summary>
        private static bool IsDeviceDocBaseViewModel(IDocViewModel doc)
        {
            var docType = doc?.GetType();

            if (docType != null)
            {
                return docType.GetSelfAndAncestors(x => x.BaseType)
                    .Any(x => x.IsGenericType &&
                              x.GetGenericTypeDefinition() == typeof(DeviceDocBaseViewModel<>));
            }

            return false;
        }

        private static string SanitizeSpaces(string inputString)
        {
            if (inputString.IsNullOrEmpty())
            {
                return inputString;
            }

            char[] spaces = new[] { '\u2009', '\u202F', '\u00A0', '\u200A' }; // special space characters
            foreach (var space in spaces)
            {
                inputString = inputString.Replace(space, ' ');
            }

            return inputString;
        }
    }
}
