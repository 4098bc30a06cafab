/*
 * Drives a group panel that ties an IODD device preview to one parameter set file. It opens,
 * imports, saves and saves-as .parameter files, and it tracks whether edits are unsaved. Imports
 * are not applied here: they are raised as ParameterConfigChanged events, and listeners apply
 * them. A file becomes current when SelectedFile is assigned, either from the history's
 * SelectedFileChanged event or by the constructor, and the setter imports it.
 * IsGroupAssociatedWith must run before UpdateCurrentItem, Save and SaveAs, because it captures
 * the tab view models they use, and _silentImport links a save to the re-import that follows it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Exceptions;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.Events;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public class ParameterFileViewModel : GroupContentViewModelBase, IParameterConfigSource
    {
        /// <summary>
        /// Key under which the last-used path service keeps the path chosen in the latest save-as
        /// dialog; the next save-as dialog is created from that path.
        /// </summary>
        private const string LastUsedPathKey = "General.ParameterImportExport";
        private readonly IConfigurationService _configurationService;
        private readonly IFileSystemDialogFactory _fileSystemDialogFactory;
        private readonly IIoddManager _ioddManager;
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly Ralrarex.Common.Logging.ILogger _logger = Logger<ParameterFileViewModel>.Create();

        private readonly INotificationService _notificationService;

        private readonly IParameterConfigHistory _parameterConfigHistory;

        /// <summary>
        /// Directory of the selected file, which the SelectedFile setter updates whenever it
        /// imports a non-empty path.
        /// </summary>
        private string _folderPath;
        private IoddIndexInfo _itemModel;

        private ParameterHistoryItemViewModel _selectedFile;
        private ValueEditorViewModel _selectedValueEditorViewModel;
        /// <summary>
        /// Set just before a re-import that follows a save. While it is true, ImportData takes its
        /// silent branch and UpdateParameterStatesAfterSave passes false as the event's last
        /// argument; ImportData clears the flag after use.
        /// </summary>
        private bool _silentImport;
        private TabBarViewModel _tabBarViewModel;
        private TabbedIoddViewModel _tabbedIoddViewModel;

        private bool _unsavedChanges;

        public ParameterFileViewModel(IFileSystemDialogFactory fileSystemDialogFactory, IIoddManager ioddManager,
            IConfigurationService configurationService, INotificationService notificationService,
            IParameterConfigHistory parameterConfigHistory, ILastUsedPathsService lastUsedPathsService)
        {
            _fileSystemDialogFactory = fileSystemDialogFactory;
            _ioddManager = ioddManager;
            _configurationService = configurationService;
            _notificationService = notificationService;
            _parameterConfigHistory = parameterConfigHistory;
            _lastUsedPathsService = lastUsedPathsService;

            // Starts with an empty placeholder so SelectedFile is never null. With an empty path
            // the setter only raises the reset event, and that event has no subscribers yet during
            // construction.
            SelectedFile = new ParameterHistoryItemViewModel(string.Empty, string.Empty);
        }

        public event EventHandler<ParameterConfigChangedEventArgs> ParameterConfigChanged;

        /// <summary>
        /// Set to true by the first value entered in the hooked editor. Cleared after a successful
        /// save and after any ImportData call that found its file.
        /// </summary>
        public bool UnsavedChanges
        {
            get => _unsavedChanges;
            set => Set(ref _unsavedChanges, value);
        }

        public Iodd Iodd { get; private set; }

        public override string DisplayName => "Parameter Set File";

        public override int SortingIndex => 0;

        /// <summary>
        /// These device properties read Iodd, which UpdateCurrentItem assigns, so they only make
        /// sense after that call.
        /// </summary>
        public string DeviceId => Iodd.DeviceId.ToString();

        public string DeviceName => Iodd.DeviceName;

        public string DeviceFamily => Iodd.DeviceFamily;

        public string Version => Iodd.DocumentVersion;

        public string FileName => SelectedFile.FileName;

        /// <summary>
        /// False for the constructor's placeholder and for any other item with an empty path.
        /// </summary>
        public bool FileSelected => !SelectedFile.FilePath.IsNullOrEmpty();

        public RangeObservableCollection<ParameterHistoryItemViewModel> ParameterFileHistory =>
            _parameterConfigHistory.Items;

        /// <summary>
        /// Assigning a file imports it. Null is ignored, an empty path resets the views to
        /// defaults, and any other path is imported, with its directory becoming FolderPath. The
        /// import runs even when the same item is assigned again, because the result of Set is not
        /// checked.
        /// </summary>
        public ParameterHistoryItemViewModel SelectedFile
        {
            get => _selectedFile;
            set
            {
                if (value == null)
                {
                    return;
                }

                Set(ref _selectedFile, value);
                if (value.FilePath.IsNullOrEmpty())
                {
                    ResetParameterViewDefaults();
                }
                else
                {
                    ImportData(value.FilePath);
                    var fileInfo = new FileInfo(value.FilePath);
                    FolderPath = fileInfo.DirectoryName;
                }
            }
        }

        public string FolderPath
        {
            get => _folderPath;
            set => Set(ref _folderPath, value);
        }

        /// <summary>
        /// Besides answering the question, this captures the preview document's tabbed view model
        /// and its tab bar. UpdateCurrentItem subscribes to the former and both save paths export
        /// through the latter, so this call must succeed first.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (doc is not IoddParameterPreviewDocViewModel docViewModel)
            {
                return false;
            }

            if (docViewModel.TabbedIoddViewModel is null)
            {
                return false;
            }

            _tabBarViewModel = docViewModel.TabbedIoddViewModel.TabBarViewModel;
            _tabbedIoddViewModel = docViewModel.TabbedIoddViewModel;
            return true;
        }

        /// <summary>
        /// Resolves the device description for the item. It asks the IODD manager (by vendor and
        /// device id) only when the index entry has no Iodd yet, then caches the result on that
        /// entry. The selection subscription and the Refresh happen only for items whose model is
        /// an IoddIndexInfo.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item is IoddEntryViewModel ioddEntryViewModel)
            {
                var iodd = ioddEntryViewModel.IoddIndexInfo;
                if (iodd != null)
                {
                    if (iodd.Iodd == null)
                    {
                        iodd.Iodd = _ioddManager.FindIodd(ioddEntryViewModel.VendorId, iodd.DeviceId);
                    }

                    Iodd = iodd.Iodd;
                }
            }

            if (item.ItemModel is not IoddIndexInfo ioddIndexInfo)
            {
                return;
            }

            _itemModel = ioddIndexInfo;

            // Hooks tab selection changes so that the editor of the selected parameter can be
            // watched for entered values.
            _tabbedIoddViewModel.PropertyChanged += TabbedIoddViewModel_PropertyChanged;

            Refresh();
        }

        /// <summary>
        /// Detaches from the history and from the editor currently hooked before the base disposal
        /// runs.
        /// </summary>
        public override void Dispose()
        {
            _parameterConfigHistory.SelectedFileChanged -= ParameterConfigHistory_SelectedFileChanged;
            if (_selectedValueEditorViewModel != null)
            {
                _selectedValueEditorViewModel.ValueEntered -= EditorVm_ValueEntered;
            }

            base.Dispose();
        }

        /// <summary>
        /// Opens the nearest existing directory along the selected file's path and passes the file
        /// name along with it.
        /// </summary>
        public void OpenFolder()
        {
            var existingFolder = DirectoryEx.GetFirstExistentDirectory(SelectedFile.FilePath);
            SystemApps.OpenInWindowsExplorer(existingFolder, SelectedFile.FileName);
        }

        /// <summary>
        /// Lets the user pick a .parameter file and hands it to the history's LoadFile; this method
        /// does not import it itself. Each failure type maps to its own five-second error notice,
        /// and a device mismatch names the current item's device.
        /// </summary>
        public void OpenFile()
        {
            var fileSystemDialog = _fileSystemDialogFactory.CreateDialog();
            if (!fileSystemDialog.OpenSelectFile(false, "Parameter File|*.parameter"))
            {
                return;
            }

            try
            {
                var filename = fileSystemDialog.Result;
                _parameterConfigHistory.LoadFile(filename);
            }
            catch (DeviceCompatibilityException exception)
            {
                _logger.Error(exception, exception.Message);
                _notificationService.NotifyError("Parameter import",
                    "Device specified in import file does not match selected IODD of " +
                    _itemModel.DeviceName + ".",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
            catch (ConfigurationCorruptException exception)
            {
                _logger.Error(exception, exception.Message);
                _notificationService.NotifyError("Parameter import",
                    "Could not load config file " + fileSystemDialog.Result + ". Maybe it is corrupt",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, exception.Message);
                _notificationService.NotifyError("Parameter import",
                    $"Opening of file {fileSystemDialog.Result} failed: {exception.Message}.",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
        }

        /// <summary>
        /// Writes the current tab values into the selected file under the vendor_device key; for
        /// example, vendor 310 and device 1234 give "310_1234". It then re-imports the file with
        /// _silentImport set, so the change event carries false as its last flag. UnsavedChanges is
        /// cleared only when all of this succeeds.
        /// </summary>
        public void Save()
        {
            var parameterExportHelper = new ParameterExportHelper(_configurationService, _tabBarViewModel);
            try
            {
                parameterExportHelper.Save($"{Iodd.VendorId}_{DeviceId}", SelectedFile.FilePath);

                _silentImport = true;
                UpdateParameterStatesAfterSave();
                _silentImport = false;
                UnsavedChanges = false;

                _notificationService.NotifyInfo("Parameter set changes saved",
                    "Changes to \"" + SelectedFile.FileName + "\" have been saved.",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
            catch (Exception exception)
            {
                var error = "Settings could not be saved to file: " + exception.Message;
                _logger.Error(error + " Exception: " + exception.Message);
                _notificationService.NotifyError(error, "Saving changes failed",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
        }

        /// <summary>
        /// Asks for a new file name, then exports and loads it on the UI thread. Meanwhile the
        /// notification service shows progress and, on completion, an entry with an Open folder
        /// action. A cancelled dialog returns before any task is created. The catch resets
        /// _silentImport because ExportAndLoadSet sets it before LoadFile, and LoadFile may throw.
        /// </summary>
        public async Task SaveAs()
        {
            try
            {
                FileInfo exportFileInfo = null;

                var deviceInfo = $"{Iodd.VendorId}_{DeviceId}";
                var fileName = OpenFileDialog(deviceInfo);
                if (fileName.IsNullOrEmpty())
                {
                    return;
                }

                var progress = new StringProgress();
                var task = Execute.OnUIThreadAsync(() =>
                {
                    exportFileInfo = ExportAndLoadSet(fileName, deviceInfo, progress);
                    return Task.CompletedTask;
                });

                var taskOptions = new TaskOptions("Saving parameters",
                    "Saving new parameter set for device with id " + DeviceId, progress);
                // These lambdas read exportFileInfo only when they are invoked, so they see the
                // value assigned inside the task rather than the null it starts with.
                taskOptions.AddCompletionInfo(
                    () => "Settings saved / opened",
                    () => $"Parameter set saved to \"{exportFileInfo.ToShortDisplayPath()}\"",
                    new NotificationAction(() => SystemApps.OpenInWindowsExplorer(
                        DirectoryEx.GetFirstExistentDirectory(exportFileInfo.DirectoryName), exportFileInfo.Name), "Open folder")
                );
                taskOptions.AddFaultedInfo("Error saving new parameter set.");

                _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For5Seconds));
                await task;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Exception in parameter save as");
                _silentImport = false;
            }
        }

        /// <summary>
        /// Imports the file only if it exists; a missing file returns early and leaves
        /// UnsavedChanges untouched. When _silentImport is set, the selected file (the one the
        /// setter just stored) is re-read through UpdateParameterStatesAfterSave and the flag is
        /// cleared. Otherwise the file is imported and announced by name with both trailing flags
        /// true. After either success or a caught error, UnsavedChanges is cleared and the view is
        /// refreshed.
        /// </summary>
        public void ImportData(string filePath)
        {
            if (!File.Exists(filePath))
            {
                _notificationService.NotifyError("Parameter import", "No file found.",
                    new DisplayOptions(DisplayDuration.For5Seconds));
                return;
            }

            try
            {
                if (_silentImport)
                {
                    UpdateParameterStatesAfterSave();
                    _silentImport = false;
                }
                else
                {
                    var importedParameters =
                        _configurationService.Import<ParameterConfiguration>(filePath, false);
                    ParameterConfigChanged?.Invoke(this,
                        new ParameterConfigChangedEventArgs(Path.GetFileName(filePath), importedParameters, true,
                            true));
                }
            }
            catch (ConfigurationCorruptException exception)
            {
                var errorMessage = "Could not load config file " + filePath + ". Maybe it is corrupt";
                _logger.Error(exception, errorMessage);
                _notificationService.NotifyError("Opening parameter set", errorMessage,
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
            catch (Exception exception)
            {
                var errorMessage = "Could not load config file " + filePath + ".";
                _logger.Error(exception, errorMessage);
                _notificationService.NotifyError("Opening parameter set",
                    "Failed to open parameter set.\nCouldn't open: " + Path.GetFileName(filePath),
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }

            UnsavedChanges = false;

            Refresh();
        }

        /// <summary>
        /// Subscribes to history selection changes on activation; Dispose removes the handler.
        /// </summary>
        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            _parameterConfigHistory.SelectedFileChanged += ParameterConfigHistory_SelectedFileChanged;
            return base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// Exports to the chosen file, then hands it to the history's LoadFile with _silentImport
        /// set. If loading leads back to ImportData, that import takes the silent branch. A null
        /// result from Export is turned into an exception so that the surrounding task faults and
        /// its failure notice shows.
        /// </summary>
        private FileInfo ExportAndLoadSet(string fileName, string deviceInfo, StringProgress progress)
        {
            var parameterExportHelper = new ParameterExportHelper(_configurationService, _tabBarViewModel);
            progress.Report("Saving new parameter set");
            var fileInfo = parameterExportHelper.Export(fileName, deviceInfo);
            if (fileInfo == null)
            {
                throw new Exception("Could not save new parameter file");
            }

            progress.Report("Loading saved parameter set");
            _silentImport = true;
            _parameterConfigHistory.LoadFile(fileInfo.FullName);
            // Clears the progress text once loading is done.
            progress.Report(string.Empty);
            return fileInfo;
        }

        /// <summary>
        /// Re-reads SelectedFile from disk and raises the change event with the full path, the
        /// third flag false, and the last flag set to the inverse of _silentImport.
        /// </summary>
        private void UpdateParameterStatesAfterSave()
        {
            var importedParameters =
                _configurationService.Import<ParameterConfiguration>(SelectedFile.FilePath, false);
            ParameterConfigChanged?.Invoke(this,
                new ParameterConfigChangedEventArgs(SelectedFile.FilePath, importedParameters, false, !_silentImport));
        }

        /// <summary>
        /// Keeps one editor hooked at a time: when the selected tab item becomes a parameter with a
        /// ValueEditorViewModel, the handler moves from the previous editor to this one. Any other
        /// selection leaves the previous hook in place.
        /// </summary>
        private void TabbedIoddViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.Equals("SelectedItem"))
            {
                return;
            }

            if (_tabbedIoddViewModel.SelectedItem is not ParameterViewModel parameterViewModel)
            {
                return;
            }

            if (parameterViewModel.ValueEditor is not ValueEditorViewModel valueEditor)
            {
                return;
            }

            if (_selectedValueEditorViewModel != null)
            {
                _selectedValueEditorViewModel.ValueEntered -= EditorVm_ValueEntered;
            }

            valueEditor.ValueEntered += EditorVm_ValueEntered;
            _selectedValueEditorViewModel = valueEditor;
        }

        /// <summary>
        /// Marks unsaved changes on the first entered value; later values change nothing until a
        /// save or an import clears the flag.
        /// </summary>
        private void EditorVm_ValueEntered(object sender, EventArgs e)
        {
            if (UnsavedChanges)
            {
                return;
            }

            UnsavedChanges = true;
        }

        /// <summary>
        /// Ignores notifications for the file that is already selected, so the same file is not
        /// imported twice. SelectedFile cannot be null here because the setter rejects null and the
        /// constructor sets a placeholder.
        /// </summary>
        private void ParameterConfigHistory_SelectedFileChanged(object sender, EventArgs e)
        {
            if (SelectedFile.FilePath.Equals(_parameterConfigHistory.SelectedFile.FilePath))
            {
                return;
            }

            SelectedFile = _parameterConfigHistory.SelectedFile;
            Refresh();
        }

        /// <summary>
        /// An empty name together with a null configuration tells listeners to fall back to default
        /// values.
        /// </summary>
        private void ResetParameterViewDefaults()
        {
            ParameterConfigChanged?.Invoke(this,
                new ParameterConfigChangedEventArgs(string.Empty, null, true, true));
        }

        /// <summary>
        /// Joins a timestamp prefix, the vendor_device string and the sanitized device name, giving
        /// for example "&lt;prefix&gt;_310_1234_&lt;name&gt;_settings".
        /// </summary>
        private string GetDefaultFileName(string deviceInformation)
        {
            var prefix = DateTime.Now.FormatAsFileNamePrefix();
            return $"{prefix}_{deviceInformation}_{DeviceName.SanitizeForFileName()}_settings";
        }

        /// <summary>
        /// Opens a select-or-create dialog at the last used path with a generated default name. It
        /// returns null on cancel, which SaveAs treats as an abort; otherwise it stores the chosen
        /// path for the next dialog and returns it.
        /// </summary>
        private string OpenFileDialog(string deviceInformation)
        {
            var fileSystemDialog = _fileSystemDialogFactory.CreateDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            if (!fileSystemDialog.OpenSelectOrCreateFile("*.parameter",
                    "Parameter file (*.parameter)|*.parameter", GetDefaultFileName(deviceInformation)))
            {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedPathKey, fileSystemDialog.Result);

            return fileSystemDialog.Result;
        }
    }
}
