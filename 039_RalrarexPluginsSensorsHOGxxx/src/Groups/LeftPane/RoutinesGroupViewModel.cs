/*
 * Provides a left-pane group of five buttons for the current sensor: factory reset, save to
 * device, save parameters to a file, restore them from a file, and reset the output status. Export
 * gathers the writable string, integer, unsigned and float variables into an Id-to-value
 * dictionary and writes it as one setup through the configuration service. Import reads that file
 * back and asks for confirmation. It then writes each matching variable on a background task while
 * a notification shows progress, and finally runs the SaveToDevice routine. Factory reset, save to
 * device and output status reset each re-read all parameters after their routine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorsavo.Sdl.SdlClientLibrary;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Task = System.Threading.Tasks.Task;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane
{
    public class RoutinesGroupViewModel : RoutinesGroupBaseViewModel
    {
        /// <summary>
        /// Import and export share this key, so both file dialogs open in whichever folder was
        /// chosen last.
        /// </summary>
        private const string LastUsedPathKey = "HOG.ParameterImportExport";
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<RoutinesGroupViewModel>.Create();

        private readonly IConfigurationService _configurationService;
        private readonly IDeviceModelParametersUpdater _deviceModelParametersUpdater;
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly IWindowManager _windowManager;

        public RoutinesGroupViewModel(
            IDeviceModelManager deviceModelManager,
            INotificationService notificationService,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            ILastUsedPathsService lastUsedPathsService,
            IConfigurationService configurationService,
            IWindowManager windowManager,
            IDeviceModelParametersUpdater deviceModelParametersUpdater
        ) : base(deviceModelManager, notificationService)
        {
            _lastUsedPathsService = lastUsedPathsService;
            _configurationService = configurationService;
            _windowManager = windowManager;
            _deviceModelParametersUpdater = deviceModelParametersUpdater;
            helpTipServiceAllocator.Assign(this, HelpIds.StoreAndLoad);
        }

        public override int SortingIndex => 5;
        public override string DisplayName => GroupTitles.Routines;

        /// <summary>
        /// The group is shown only for these four document types; the item argument plays no part.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is Docs.Parametrization.SubDocs.ElectricalInterfaceParametrizationDocViewModel or
                Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs.Ssc1ParametrizationDocViewModel or
                Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs.Ssc2ParametrizationDocViewModel or
                Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs.Ssc3ParametrizationDocViewModel;

        public async Task ImportSetup()
        {
            // Items that are not SdlSensor make the button do nothing.
            if (CurrentItem.ItemModel is not SdlSensor sensor)
            {
                return;
            }

            var importFile = OpenFileDialog(TaskTypeEnum.ParameterImport);
            // IsActive is checked after the modal dialog closes, so the import is dropped if the
            // group is no longer active by then.
            if (importFile is null || !IsActive)
            {
                return;
            }

            Ralrarex.Common.SensorPlugin.PersistentStorage.ParameterConfiguration importConfiguration;
            try
            {
                importConfiguration = _configurationService.Import<Ralrarex.Common.SensorPlugin.PersistentStorage.ParameterConfiguration>(importFile);
            }
            catch (Exception e)
            {
                var errorMessage = $"Settings could not be restored from file [{importFile}].";
                Logger.Error(e, errorMessage + $" Exception: {e.Message}");
                _notificationService.NotifyInfo("Error during import", errorMessage, new DisplayOptions(DisplayDuration.For3Seconds));
                return;
            }


            // Only the first setup in the file is applied. Export writes exactly one setup, so its
            // own files round-trip.
            var importSettings = importConfiguration.Setups.First().Settings;
            if (importSettings is null)
            {
                return;
            }

            var result = await AskUserForConfirmation("Do you really want to load and overwrite the current parameters?");

            // Both false and null count as a refusal; only an explicit true proceeds.
            if (result is not true)
            {
                return;
            }

            await SetParameters(sensor, importSettings);
            // Parameters are written one by one first, and then this routine runs with no extra
            // arguments.
            ExecuteRoutine(HogRoutines.SaveToDevice);
        }

        /// <summary>
        /// This method runs synchronously and returns a completed task on every path.
        /// </summary>
        public Task ExportSetup()
        {
            if (CurrentItem.ItemModel is not SdlSensor sensor)
            {
                return Task.CompletedTask;
            }

            var variables = sensor.Variables;
            var exportSettings = new Dictionary<string, object>();
            foreach (var variable in variables)
            {
                var keyValue = GetParameterValues(variable);
                // If two variables share an Id, the first one read wins and later ones are
                // skipped.
                if (keyValue is not null && !exportSettings.ContainsKey(keyValue.Value.Key))
                {
                    exportSettings.Add(keyValue.Value.Key, keyValue.Value.Value);
                }
            }

            // When nothing is exportable, no file dialog is shown at all.
            if (exportSettings.Count == 0)
            {
                return Task.CompletedTask;
            }

            var exportFile = OpenFileDialog(TaskTypeEnum.ParameterExport);

            if (string.IsNullOrEmpty(exportFile))
            {
                return Task.CompletedTask;
            }

            var configuration = new Ralrarex.Common.SensorPlugin.PersistentStorage.ParameterConfiguration();
            configuration.Setups.Add(new ParameterSetup(4, exportSettings));

            try
            {
                _configurationService.Export(configuration, exportFile);
                // The notification carries an action that opens the folder of the saved file.
                _notificationService.NotifyInfo("Settings exported", $"Saved to \"{exportFile}\"", new DisplayOptions(DisplayDuration.For3Seconds), OpenFileLocation(exportFile));
            }
            catch (Exception e)
            {
                var errorMessage = $"Settings could not be saved to file [{exportFile}].";
                Logger.Error(e, errorMessage + $" Exception: {e.Message}");
                _notificationService.NotifyInfo("Error during export", errorMessage, new DisplayOptions(DisplayDuration.For3Seconds));
            }

            return Task.CompletedTask;
        }

        public async Task FactoryReset()
        {
            var result = await AskUserForConfirmation("Do you really want to do a factory reset?");

            if (result is true)
            {
                // The routine runs first, and the full re-read then refreshes the model with the
                // values left on the device.
                ExecuteRoutine(HogRoutines.FactoryReset);
                await _deviceModelParametersUpdater.UpdateAllParameters(DeviceModel);
            }
        }
        
        public async Task OutputStatusReset()
        {
            var result = await AskUserForConfirmation(
                "The output status is about to be reset. \n" +
                "If the output status is still not OK after resetting, the root cause is still present and further steps are required (e.g. check wiring)." );

            if (result is true)
            {
                try
                {
                    // The model's output status is zeroed before the routine runs.
                    DeviceModel.GetParameter<OutputStatusParameter>().Value = 0;
                    // BitConverter.GetBytes on an int gives four bytes in machine order, so on a
                    // little-endian machine the two args are 1 and 0.
                    ExecuteRoutine(
                        routine: HogRoutines.SaveToDevice, 
                        // 0x0001 is a bit mask to persist the output status while 0x0000 is the bitmask which resets the current status
                        args: new byte[] {BitConverter.GetBytes(0x0001)[0], BitConverter.GetBytes(0x0000)[0]});
                    await _deviceModelParametersUpdater.UpdateAllParameters(DeviceModel);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error performing output status reset in HOG device.");
                    _notificationService.NotifyError("Error during reset", "There was an error while performing the output status reset. Please make sure you are on the latest firmware.", new DisplayOptions(DisplayDuration.For3Seconds));
                }
            }
        }

        public async Task SaveToDevice()
        {
            var result = await AskUserForConfirmation("Do you really want to save values to device?");

            if (result is true)
            {
                ExecuteRoutine(HogRoutines.SaveToDevice);
                await _deviceModelParametersUpdater.UpdateAllParameters(DeviceModel);
            }
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupButtonViewModel("Factory reset", FactoryReset));
            AddComponent(new DeviceGroupButtonViewModel("Save to device", SaveToDevice));
            AddComponent(new DeviceGroupButtonViewModel("Save to file", ExportSetup));
            AddComponent(new DeviceGroupButtonViewModel("Restore", ImportSetup));
            AddComponent(new DeviceGroupButtonViewModel("Reset output status", OutputStatusReset));
        }

        private NotificationAction OpenFileLocation(string filePath)
        {
            // The lambda runs only when the user clicks the notification action, not when the
            // export finishes.
            return new(() =>
            {
                var file = new FileInfo(filePath);
                file.DirectoryName.GetFirstExistentDirectory().OpenInWindowsExplorer(file.Name);
            }, "Open saved file location");
        }

        private async Task SetParameters(SdlSensor sensor, Dictionary<string, object> importSettings)
        {
            var numberOfSettings = importSettings.Count;
            // Progress counts one step per imported entry, and SetAllVariables advances it.
            var progress = new IncrementalCountProgress(numberOfSettings);
            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;
            // The writes run on the thread pool so the UI stays responsive while the notification
            // tracks the task.
            var setParametersTask = Task.Run(() => SetAllVariables(sensor, importSettings, progress, cancellationToken), cancellationToken);
            await _notificationService.NotifyReadAllParameters(setParametersTask, progress);
            // Awaiting the task a second time re-throws any exception from SetAllVariables into
            // ImportSetup.
            await setParametersTask;
        }

        private void SetAllVariables(SdlSensor sensor, Dictionary<string, object> importSettings, IncrementalCountProgress progress, CancellationToken cancellationToken)
        {
            foreach (var pair in importSettings)
            {
                // An unknown key yields a null variable. SetValue then matches no case, the device
                // write is skipped through ?., and progress still advances.
                var variable = sensor.Variables.FirstOrDefault(x => x.Id.Equals(pair.Key));
                if (variable is not null && !variable.IsWritable)
                {
                    // Read-only variables are skipped without advancing progress.
                    continue;
                }

                SetValue(variable, pair.Value);
                variable?.WriteToDevice();
                progress.Increment();
            }
        }

        /// <summary>
        /// Returns the chosen path, or null if the dialog was cancelled. The folder is remembered
        /// only on success.
        /// </summary>
        private string OpenFileDialog(TaskTypeEnum taskType)
        {
            var dialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            var validFile = taskType switch
            {
                TaskTypeEnum.ParameterImport => dialog.OpenSelectFile(false, "Parameter file (*.parameter)|*.parameter|All files (*.*)|*.*"),
                TaskTypeEnum.ParameterExport => dialog.OpenSelectOrCreateFile("*.parameter", "Parameter file (*.parameter)|*.parameter", GetDefaultFileName(DeviceModel.SensorIdentity.Name)),
                _ => throw new ArgumentOutOfRangeException(nameof(taskType), taskType, null)
            };

            if (!validFile)
            {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedPathKey, dialog.Result);

            return dialog.Result;
        }

        private string GetDefaultFileName(string deviceInformation)
        {
            var prefix = DateTime.Now.FormatAsFileNamePrefix();
            // For a sensor named HOG10 this gives the date-based prefix followed by
            // _HOG10_settings.
            return $"{prefix}_{deviceInformation}_settings";
        }

        private Task<bool?> AskUserForConfirmation(string message)
        {
            var dialogViewModel = new DialogViewModel("Attention", message,
                DialogSize.Medium, DefaultButtons.OkAndCancel);
            // Callers treat only a true result as confirmation.
            return _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);
        }

        /// <summary>
        /// Values are converted through ToString, so entries deserialized as numbers or as text
        /// both parse. Numeric parsing follows the current culture, which affects the float decimal
        /// separator.
        /// </summary>
        private static void SetValue(ISensorVariable variable, object value)
        {
            switch (variable)
            {
                case IStringSensorVariable @string:
                    @string.Value = value.ToString();
                    break;
                case IIntegerSensorVariable integer:
                {
                    if (long.TryParse(value.ToString(), out var parsedValue))
                    {
                        integer.Value = parsedValue;
                    }
                    else
                    {
                        // An unparsable value is logged and the variable keeps its previous value.
                        // The caller still writes that variable to the device.
                        Logger.Error($"Error converting long value on variable import: {value} for parameter {variable.Id}");
                    }

                    break;
                }
                case IUIntegerSensorVariable uInteger:
                {
                    if (ulong.TryParse(value.ToString(), out var parsedValue))
                    {
                        uInteger.Value = parsedValue;
                    }
                    else
                    {
                        Logger.Error($"Error converting ulong value on variable import: {value} for parameter {variable.Id}");
                    }

                    break;
                }
                case IFloatSensorVariable floatValue:
                {
                    if (float.TryParse(value.ToString(), out var parsedValue))
                    {
                        floatValue.Value = parsedValue;
                    }
                    else
                    {
                        Logger.Error($"Error converting float value on variable import: {value} for parameter {variable.Id}");
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Covers the same four variable types that SetValue handles, so every exported entry can
        /// be restored. Read-only variables and other types give null and are left out.
        /// </summary>
        private static KeyValuePair<string, object>? GetParameterValues(ISensorVariable variable)
        {
            if (!variable.IsWritable)
            {
                return null;
            }

            switch (variable)
            {
                case IStringSensorVariable @string:
                    return new KeyValuePair<string, object>(@string.Id, @string.Value);
                case IIntegerSensorVariable integer:
                    return new KeyValuePair<string, object>(integer.Id, integer.Value);
                case IUIntegerSensorVariable uInteger:
                    return new KeyValuePair<string, object>(uInteger.Id, uInteger.Value);
                case IFloatSensorVariable floatValue:
                    return new KeyValuePair<string, object>(floatValue.Id, floatValue.Value);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Selects between the open-file dialog used for import and the create-file dialog used for
        /// export.
        /// </summary>
        private enum TaskTypeEnum
        {
            ParameterImport,
            ParameterExport
        }
    }
}
