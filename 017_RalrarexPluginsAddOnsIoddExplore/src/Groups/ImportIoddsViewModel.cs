/*
 * Imports IODD files that the user picks one by one or finds by scanning a folder, then reports
 * the outcome and navigates to an imported entry. Picking one file goes through a single import
 * that notifies and navigates on success. Picking several runs a loop that sorts each file into
 * succeeded, already imported or failed lists, then shows one report dialog. The folder path
 * searches on a background task, lets the user choose packages in a selection dialog, imports them
 * on a second background task and summarises the counts. Both file dialogs start from the path
 * stored under one key, and _importHasCanceled passes a cancel from the selection dialog back to
 * the folder flow.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ILogger = Ralrarex.Common.Logging.ILogger;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public sealed class ImportIoddsViewModel : Common.PluginInterfaces.GroupContentViewModelBase
{
    /// <summary>
    /// Key under which both file dialogs read and store their start location, so picking files and
    /// picking a folder share one remembered path.
    /// </summary>
    private const string LastUsedPathKey = "IoddExplorer.IoddImport";

    private static readonly ILogger Logger = Common.Logging.Logger<ImportIoddsViewModel>.Create();

    private readonly ICoreServices _coreServices;

    private readonly IIoddManager _ioddManager;

    private readonly ILastUsedPathsService _lastUsedPathsService;

    private readonly IItemSelectorNavigator _navigator;

    private readonly IWindowManager _windowManager;

    /// <summary>
    /// Set by ShowIoddImportDialog when the selection dialog is not confirmed.
    /// OnImportIoddsInFolderClicked reads it and resets it, so a cancel ends the flow silently
    /// instead of showing the "No IODDs found" dialog.
    /// </summary>
    private bool _importHasCanceled;

    public ImportIoddsViewModel(
        IIoddManager ioddManager,
        IItemSelectorNavigator navigator,
        ICoreServices coreServices,
        ILastUsedPathsService lastUsedPathsService,
        IWindowManager windowManager)
    {
        _ioddManager = ioddManager;
        _navigator = navigator;
        _coreServices = coreServices;
        _lastUsedPathsService = lastUsedPathsService;
        _windowManager = windowManager;
        SortingIndex = 2;
    }

    public override string DisplayName => "Import IODDs from File System";

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // The item is ignored; only the document type decides where this group appears.
        return doc is ImportedIoddsOverviewViewModel;
    }

    /// <summary>
    /// The "All files" filter can still return other extensions, and ImportIodd rejects those.
    /// Exactly one file goes to ImportSingleZipFile, more than one to ImportMultipleZipFiles; both
    /// accept .xml as well as .zip despite their names.
    /// </summary>
    public async Task OnImportSelectedIoddClicked()
    {
        var fileSystemDialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
        if (fileSystemDialog.OpenSelectFile(true, "Zip files (*.zip)|*.zip|Xml files (*.xml)|*.xml|All files (*.*)|*.*"))
        {
            var filePaths = fileSystemDialog.MultipleSelectedResult;
            if (filePaths.None())
            {
                return;
            }

            if (filePaths.Length == 1)
            {
                await ImportSingleZipFile(filePaths.Single());
            }
            else
            {
                await ImportMultipleZipFiles(filePaths);
            }
        }
    }

    public async Task OnImportIoddsInFolderClicked()
    {
        var fileSystemDialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
        if (!fileSystemDialog.OpenSelectFolder(false))
        {
            return;
        }

        var filePath = fileSystemDialog.Result;
        // The folder is stored before searching, so it is remembered even if the user later
        // cancels the selection.
        _lastUsedPathsService.SetPath(LastUsedPathKey, filePath);

        // The search runs on the thread pool while the notification service shows its progress;
        // awaiting it afterwards returns the found infos to the UI flow.
        var searchingIoddTask = Task.Run(
            () =>
            {
                return _ioddManager.LoadIoddInfosFromFolder(filePath);
            });

        var searchingIoddTaskOptions = new Common.Services.BackgroundTasks.TaskOptions(
            "Searching IODDs",
            $"Searching in folder {filePath}");
        _coreServices.NotificationService.Notify(
            searchingIoddTask,
            searchingIoddTaskOptions,
            new Common.Notifications.DisplayOptions(false));

        var ioddInfos = await searchingIoddTask;

        // Yields an empty array when the search found nothing (no dialog is shown) and null when
        // the user cancels the selection dialog.
        var ioddInfosToImport = await GetUserSelectedIoddsForImport(ioddInfos);

        var failedImports = new List<string>();

        // Checked before the null test because a cancel also produces null, which would otherwise
        // be reported as "No IODDs found".
        if (_importHasCanceled)
        {
            _importHasCanceled = false;
            return;
        }

        if (ioddInfosToImport is null || !ioddInfosToImport.Any())
        {
            await _coreServices.WindowManager.ShowDialogAsync(new DialogViewModel("Info", $"No IODDs found in selected folder {filePath}."));
            return;
        }

        //// Collect successful named files to be imported
        var fileNames = new List<string>();
        // Packages are imported from their file (ZipPath), plain XML files from their file path.
        ioddInfosToImport.Apply(info => fileNames.Add(info.Type == IoddFileType.Zip ? info.ZipPath! : info.FilePath));

        // The import also runs off the UI thread, with its progress shown through the same
        // notification mechanism as the search.
        var ioddImportTask = Task.Run(
            () =>
            {
                return _ioddManager.ImportIodds(fileNames);
            });

        var ioddImportTaskOptions = new Common.Services.BackgroundTasks.TaskOptions(
            "Import IODDs",
            $"{fileNames.Count} IODDs are being imported...");
        _coreServices.NotificationService.Notify(
            ioddImportTask,
            ioddImportTaskOptions,
            new Common.Notifications.DisplayOptions(false));

        var result = await ioddImportTask;

        // Failed and rejected files are subtracted, but replaced ones still count as imported: 5
        // files with 1 failed and 1 rejected give 3.
        var importCounter = fileNames.Count - result.FailedImportCount - result.RejectedCount;

        foreach (var failure in result.ImportFailedFiles)
        {
            failedImports.Add("Failed to import: " + failure);
        }

        // Navigation targets the first selected IODD by vendor and device id, whatever its own
        // import outcome was.
        var firstImportedIoddInfo = ioddInfosToImport.FirstOrDefault();
        if (firstImportedIoddInfo != null)
        {
            await NavigateToIodd(firstImportedIoddInfo.VendorId, firstImportedIoddInfo.DeviceId);
        }

        if (failedImports.Any())
        {
            // The failure dialog is awaited first, so the summary dialog appears only after it is
            // closed.
            await ShowFailureDialog(failedImports);
        }

        var caption = "Info";
        // For example, 3 imported and 2 replaced give "3 IODDs imported. 2 outdated existing IODDs
        // replaced.", with a rejection line appended after a newline.
        var content = importCounter > 0
            ? $"{importCounter} IODD{importCounter.IfNotOne("s")} imported."
            : "No IODDs imported.";

        if (result.ReplacedCount > 0)
        {
            content += $" {result.ReplacedCount} outdated existing IODD{result.ReplacedCount.IfNotOne("s")} replaced.";
        }

        if (result.RejectedCount > 0)
        {
            content += $"\nRejected {result.RejectedCount} duplicate/outdated IODD{result.RejectedCount.IfNotOne("s")}";
        }

        _coreServices.NotificationService.NotifyInfo(caption, content);
        // The summary goes out both as a notification and as a modal dialog.
        await _coreServices.WindowManager.ShowDialogAsync(new DialogViewModel(caption, content));
    }

    /// <summary>
    /// The stored path here is the file itself, not its folder. An invalid extension throws
    /// FileLoadingException and ends in an error dialog. Any other exception is logged and reported
    /// as an error notification. When no IODD comes back, nothing is shown at all.
    /// </summary>
    private async Task ImportSingleZipFile(string filePath)
    {
        _lastUsedPathsService.SetPath(LastUsedPathKey, filePath);

        var ext = Path.GetExtension(filePath);
        try
        {
            var result = ImportIodd(ext, filePath, notify: true);
            if (result.ImportedIodd is not null)
            {
                var selectedIoddName = Path.GetFileName(filePath);
                _coreServices.NotificationService.NotifyInfo("IODD was imported", selectedIoddName);

                await NavigateToIodd(result.ImportedIodd.VendorId, result.ImportedIodd.DeviceId);
            }
        }
        catch (FileLoadingException flex)
        {
            await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD import", flex.Message));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Exception in OnImportSelectedIoddClicked");
            _coreServices.NotificationService.NotifyError("IODD was not imported", ex.Message);
        }
    }

    private IoddImportResult ImportIodd(string ext, string filePath, bool notify)
    {
        // Lower-casing lets ".ZIP" or ".Xml" pass the check.
        ext = ext.ToLower();
        if (ext is not (".xml" or ".zip"))
        {
            throw new FileLoadingException("The selected file does not have a valid extension for an IODD");
        }

        // The manager is called with append set to true; the caller's notify flag is passed
        // through.
        return _ioddManager.ImportIodd(filePath, append: true, notify);
    }

    /// <summary>
    /// Each file is imported on its own, so one failure does not stop the rest. The last selected
    /// path becomes the remembered location.
    /// </summary>
    private async Task ImportMultipleZipFiles(string[] filePaths)
    {
        _lastUsedPathsService.SetPath(LastUsedPathKey, filePaths.Last());

        var succeededImports = new List<string>();
        var failedImports = new List<string>();
        var alreadyInstalled = new List<string>();
        foreach (var filePath in filePaths)
        {
            var ext = Path.GetExtension(filePath);

            var fileName = Path.GetFileName(filePath);

            try
            {
                var result = ImportIodd(ext, filePath, notify: false);
                if (result.ImportedIodd is not null)
                {
                    succeededImports.Add(fileName);
                }
                else if (result.Result == IoddImportResult.ImportResultEnum.AlreadyImportedIodd)
                {
                    alreadyInstalled.Add(fileName);
                }
                else
                {
                    failedImports.Add(fileName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the invalid-extension one, are logged and only counted as
                // failures here; they produce no separate dialog.
                Logger.Error(ex, "Exception in OnImportSelectedIoddClicked");
                failedImports.Add(fileName);
            }
        }

        var report = GetImportReport(succeededImports, alreadyInstalled, failedImports);

        await _windowManager.ShowDialogAsync(new DialogViewModel("Import finished", report, DialogSize.Large));
    }

    private Task NavigateToIodd(int vendorId, int deviceId)
    {
        // Matches the selector entry whose vendor id and device id both equal the given ones.
        return _navigator.NavigateTo(model => model is IoddEntryViewModel vm && vm.VendorId == vendorId && vm.IoddIndexInfo.DeviceId == deviceId);
    }

    private async Task<ICollection<IoddInfo>> GetUserSelectedIoddsForImport(IEnumerable<IoddInfo>? sources)
    {
        // The sources are materialised once. A null or empty result returns an empty array without
        // opening the selection dialog.
        var sourcesCollection = sources?.ToList();
        if (sourcesCollection.NoneOrNull())
        {
            return Array.Empty<IoddInfo>();
        }

        var importerItems = await ShowIoddImportDialog(sourcesCollection);

        // Returns null when the dialog was cancelled, despite the non-null return type; otherwise
        // returns only non-null items the user left selected.
        return importerItems?.Where(x => x is not null && x.IsSelected).Select(x => x.IoddInfo).ToArray()!;
    }

    private Task ShowFailureDialog(IReadOnlyCollection<string> collectedFailureIoddInfos)
    {
        string content;

        // One failure is written inline. Several become a numbered list, e.g. two give "2 IODD
        // imports failed:\n1.)\tFailed to import: a\n2.)\tFailed to import: b\n", because the
        // lambda captures failCounter and increments it per item.
        if (collectedFailureIoddInfos.Count == 1)
        {
            var failedIoddInfoString = collectedFailureIoddInfos.First();
            content = "Import of IODD (" + failedIoddInfoString + ") failed.";
        }
        else
        {
            content = collectedFailureIoddInfos.Count + " IODD imports failed:\n";
            var failCounter = 1;
            content = collectedFailureIoddInfos.Aggregate(content, (current, failMessage) => current + failCounter++ + ".)\t" + failMessage + "\n");
        }

        var caption = "Attention";

        _coreServices.NotificationService.NotifyWarning(caption, content);

        var dialogVm = new DialogViewModel(caption, content);
        return _coreServices.WindowManager.ShowDialogAsync(dialogVm);
    }

    private async Task<IEnumerable<ImporterItemViewModel>?> ShowIoddImportDialog(IEnumerable<IoddInfo>? ioddSources)
    {
        var importerVm = new ImporterViewModel(ioddSources, _ioddManager);
        var dialogVm = new DialogViewModel("Select IODDs to Import", importerVm, DialogSize.XxLarge, DefaultButtons.OkAndCancel);

        await _coreServices.WindowManager.ShowDialogAsync(dialogVm);

        // Only an explicit OK (true) returns the items; false or null is treated as a cancel and
        // sets the flag.
        if (dialogVm.Result ?? false)
        {
            return importerVm.IoddItems;
        }

        _importHasCanceled = true;
        return null;
    }

    private static string GetImportReport(List<string> succeededImports, List<string> alreadyInstalled, List<string> failedImports)
    {
        // Only a count of exactly 1 drops the "s", so 0 reads "0 IODDs".
        var success = $"{succeededImports.Count} IODD{(succeededImports.Count == 1 ? string.Empty : "s")} imported";
        var alreadyInstalledMessage = $"{alreadyInstalled.Count} IODD{(alreadyInstalled.Count == 1 ? string.Empty : "s")} already imported";
        var failed = $"{failedImports.Count} IODD{(failedImports.Count == 1 ? string.Empty : "s")} failed to import";

        // When nothing was already installed or failed, the report is just the success line.
        // Otherwise it starts with all three counts, lists the succeeded names right after them,
        // and repeats each non-empty heading after a blank line. For example, a.zip succeeded and
        // b.xml failed give "1 IODD imported.\n0 IODDs already imported.\n1 IODD failed to
        // import.\na.zip\n\n1 IODD failed to import.\nb.xml".
        if (alreadyInstalled.Count == 0 && failedImports.Count == 0)
        {
            return success + ".";
        }

        var report = new List<string> { success + ".", alreadyInstalledMessage + ".", failed + "." };
        if (succeededImports.Count > 0)
        {
            report.AddRange(succeededImports);
        }

        if (alreadyInstalled.Count > 0)
        {
            report.Add(string.Empty);
            report.Add(alreadyInstalledMessage + ".");
            report.AddRange(alreadyInstalled);
        }

        if (failedImports.Count > 0)
        {
            report.Add(string.Empty);
            report.Add(failed + ".");
            report.AddRange(failedImports);
        }

        return string.Join("\n", report);
    }
}
