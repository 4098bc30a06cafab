/*
 * Lets the user search an online IODD service by vendor and device ID or name, pick from the
 * results and download and import the chosen IODDs. Search runs the whole flow: it waits for an
 * availability check, queries the client, shows the results grouped by article number in a
 * selection dialog, downloads each unique selection one at a time and then imports all the
 * downloaded files in one call. DownloadSelectedIodds fills _failedDownloads, _failedImports and
 * _importCount, and Search's finally block reads them for a summary dialog and then resets the
 * count. Validation runs through the IDataErrorInfo indexer, which rebuilds InputErrors on every
 * read and so drives IsSearchButtonEnabled. IsSearching disables input and searching for the whole
 * flow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Ralrarex.Backend.Client;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public class SearchIoddsViewModel : GroupContentViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// The limit applies only to the vendor and device names; the ID fields are checked by
        /// parsing instead.
        /// </summary>
        private const int MaxInputLength = 50;

        private static readonly ILogger Logger = Logger<SearchIoddsViewModel>.Create();

        private readonly IIoddClient _client;
        private readonly IIoddManager _ioddManager;
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Serializes access to _ioddFinderCheckTask so concurrent callers of StartIoddFinderCheck
        /// share one pending check.
        /// </summary>
        private readonly object _ioddFinderCheckMutex = new();
        /// <summary>
        /// Both lists are created by DownloadSelectedIodds and read by ShowImportResultDialog,
        /// which runs only when _importCount is above zero, a value set after both lists exist.
        /// </summary>
        private List<string> _failedDownloads;
        private List<string> _failedImports;
        /// <summary>
        /// Number of unique IODDs selected in the current run; it is nonzero only between
        /// DownloadSelectedIodds and the finally block of Search, which resets it.
        /// </summary>
        private int _importCount;
        /// <summary>
        /// Non-null while an availability check is pending; the continuation started in
        /// StartIoddFinderCheck sets it back to null.
        /// </summary>
        private Task _ioddFinderCheckTask;
        private bool _ioddFinderIsOffline;
        private bool _isSearching;
        private string _deviceId = "";
        private string _deviceName = "";
        private string _vendorId = "";
        private string _vendorName = "";

        public SearchIoddsViewModel(IIoddManager ioddManager, IWindowManager windowManager, IIoddClient client, INotificationService notificationService)
        {
            _notificationService = notificationService;
            _ioddManager = ioddManager;
            _windowManager = windowManager;
            _client = client;
        }

        public override string DisplayName => "Search IODDs Online";

        public override int SortingIndex => 1;

        public bool IoddFinderIsOffline
        {
            get => _ioddFinderIsOffline;
            set => Set(ref _ioddFinderIsOffline, value);
        }

        public string VendorName
        {
            get => _vendorName;
            set => Set(ref _vendorName, value);
        }

        public string VendorId
        {
            get => _vendorId;
            set => Set(ref _vendorId, value);
        }

        public string DeviceName
        {
            get => _deviceName;
            set => Set(ref _deviceName, value);
        }

        public string DeviceId
        {
            get => _deviceId;
            set => Set(ref _deviceId, value);
        }

        public bool IsInputEnabled => !IsSearching;

        public bool IsSearchButtonEnabled => !IsSearching && !InputErrors.Any();

        /// <summary>
        /// Returns empty because errors are reported per property through the indexer.
        /// </summary>
        public string Error => string.Empty;

        /// <summary>
        /// The setter notifies only the two public derived properties, because bindings read those
        /// and not this private flag.
        /// </summary>
        private bool IsSearching
        {
            get => _isSearching;
            set
            {
                _isSearching = value;
                NotifyOfPropertyChange(nameof(IsInputEnabled));
                NotifyOfPropertyChange(nameof(IsSearchButtonEnabled));
            }
        }

        /// <summary>
        /// Keyed by property name, with at most one message per property, and rebuilt by
        /// CollectErrors.
        /// </summary>
        private Dictionary<string, string> InputErrors { get; } = new();

        /// <summary>
        /// Each read recomputes every error. For example, "12a" in VendorId returns "Vendor-ID
        /// cannot be parsed!" for VendorId and an empty string for the other properties.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                CollectErrors();

                if (!InputErrors.TryGetValue(columnName, out string result))
                {
                    return string.Empty;
                }

                return result;
            }
        }

        /// <inheritdoc/>
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc)
        {
            // Shows this group only next to the imported-IODDs overview document.
            return doc is ImportedIoddsOverviewViewModel;
        }

        [UsedImplicitly]
        public async Task KeyDown(KeyEventArgs? eventArgs)
        {
            // Enter is ignored while a search runs or the input is invalid, so a keypress cannot
            // start a second search.
            if (!IsSearchButtonEnabled)
            {
                return;
            }

            if (eventArgs is { Key: Key.Enter })
            {
                await Search();
            }
        }

        public async Task Search()
        {
            // Set before the try so that the finally block clears it on every path, including
            // early returns.
            IsSearching = true;

            try
            {
                try
                {
                    // Starts a check if none is pending. The field may already be null again when
                    // read, so a completed task stands in and the search goes on.
                    StartIoddFinderCheck();

                    // The search continues whatever the check finds; the result only updates
                    // IoddFinderIsOffline.
                    await (_ioddFinderCheckTask ?? Task.CompletedTask);

                    // A failed parse leaves 0, so an empty ID field is passed to the client as 0.
                    int.TryParse(VendorId, out int vendorId);
                    int.TryParse(DeviceId, out int deviceId);

                    Task<IoddSearchResult> searchTask = _client.SearchIodds(vendorId, deviceId, VendorName, DeviceName);

                    // Registers the search task with the notification service before awaiting it,
                    // so the notification tracks the running search.
                    _notificationService.Notify(searchTask, new TaskOptions("Searching IODDs", "Searching for IODDs online", null), new DisplayOptions(false, DisplayDuration.For30Seconds));

                    IoddSearchResult? searchResult = await searchTask;

                    // A null or empty result ends the flow here; the finally block sees an
                    // _importCount of 0 and shows no summary.
                    if (searchResult == null || !searchResult.FoundDevices.Any())
                    {
                        await _windowManager.ShowDialogAsync(new DialogViewModel("Info", "No IODDs found!"));
                        return;
                    }

                    // The array is empty unless the dialog was confirmed with OK.
                    IoddSearchResultViewModel[] resultsToDownload = await ShowIoddSearchResultsDialog(searchResult.FoundDevices);

                    if (!resultsToDownload.Any())
                    {
                        return;
                    }

                    StringProgress progress = new();

                    // Starts the task before registering it, and shares progress with the
                    // notification so download steps show in it.
                    Task<int> importTask = DownloadSelectedIodds(resultsToDownload, progress);

                    TaskOptions taskOptions = new("Import IODDs", "Files are being downloaded and imported", progress);
                    taskOptions.AddCompletionInfo("IODD download successful", "Files have been downloaded and imported");
                    taskOptions.AddFaultedInfo("IODD download failed", "Error downloading files");

                    _notificationService.Notify(importTask, taskOptions);

                    // DownloadSelectedIodds throws when any download or import failed. The
                    // notification then shows its faulted info, the catch below logs the exception
                    // and the finally block still shows the summary.
                    await importTask;
                }
                catch (Exception ex)
                {
                    // Logs the message first, then picks a dialog by exception type.
                    Logger.Error("Exception in SearchIoddViewModel.Search: " + ex.Message);
                    if (ex is InvalidAccessTokenException)
                    {
                        Logger.Error(ex, "Error during IODD search: Could not connect to remote server. You seem to be offline.");
                        await _windowManager.ShowDialogAsync(new DialogViewModel("Error during IODD Search", "Could not connect to remote server. You seem to be offline."));
                        return;
                    }

                    // HTTP failures and cancelled tasks, such as a request timeout, are both
                    // reported as a connection failure.
                    if (ex is HttpRequestException or TaskCanceledException)
                    {
                        Logger.Error(ex, "Error during IODD search: Could not connect to the Lorsavo service.");
                        await _windowManager.ShowDialogAsync(new DialogViewModel("Could not connect to the Lorsavo service.", "Could not connect to the Lorsavo-IODD-Service:\n" + ex.Message));
                        return;
                    }

                    // Any other exception, including the one DownloadSelectedIodds throws on
                    // failures, is only logged here; the user sees the summary shown by the
                    // finally block.
                    Logger.Error(ex, "Error during IODD search: " + ex.Message);
                }
            }
            finally
            {
                // Runs after errors too, so a partly failed import still gets a summary. The reset
                // means the next search starts counting from 0.
                if (_importCount > 0)
                {
                    await ShowImportResultDialog(_importCount);
                }

                _importCount = 0;

                IsSearching = false;
            }
        }

        /// <inheritdoc/>
        protected override Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            // Checks availability at initialization so the offline state is known before the first
            // search.
            StartIoddFinderCheck();

            return base.OnInitializeAsync(cancellationToken);
        }

        private void StartIoddFinderCheck()
        {
            lock (_ioddFinderCheckMutex)
            {
                // Starts a check only if none is pending. The continuation runs whatever the
                // check's outcome, clears the field so a later call starts a fresh check, and
                // returns null, so callers await only the outer task.
                _ioddFinderCheckTask ??= Task.Run(UpdateIoddFinderAvailability).ContinueWith<Task>(_ =>
                {
                    _ioddFinderCheckTask = null;
                    return null;
                });
            }
        }

        private async Task UpdateIoddFinderAvailability()
        {
            try
            {
                var available = await _client.GetIoddServiceAvailable();
                // Set from a thread-pool thread; Set raises the property change for bindings.
                IoddFinderIsOffline = !available;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Error during UpdateIoddFinderAvailability");
                // Any exception during the check counts as offline and is logged only as a
                // warning.
                IoddFinderIsOffline = true;
            }
        }

        private async Task ShowImportResultDialog(int importCounter)
        {
            int failedDownloadCount = _failedDownloads.Count;
            int failedImportCount = _failedImports.Count;
            // For example, 5 selected with 1 failed download and 1 failed import gives 5 - 1 - 1 =
            // 3 and the line "3 / 5 …imported."
            int successfulImportCount = importCounter - failedImportCount - failedDownloadCount;

            string resultString = $"{successfulImportCount} / {importCounter} IODD{importCounter.IfNotOne("s")} imported.";

            if (_failedDownloads.Any())
            {
                resultString += GetFailureDialogString(_failedDownloads, FailedProcessType.Download);
            }

            if (_failedImports.Any())
            {
                resultString += GetFailureDialogString(_failedImports, FailedProcessType.Import);
            }

            await _windowManager.ShowDialogAsync(new DialogViewModel("Info", resultString));
        }

        private async Task<int> DownloadSelectedIodds(IReadOnlyCollection<IoddSearchResultViewModel> ioddSearchResultVms, StringProgress progress)
        {
            int successfulImportCount = 0;

            // The lists are recreated each run so the summary covers only this run. They are
            // created before the null check so they are never null after a call.
            _failedDownloads = new List<string>();
            _failedImports = new List<string>();

            if (ioddSearchResultVms == null)
            {
                return successfulImportCount;
            }

            // Counts unique vendor ID, device ID and version triples, so the summary's total is
            // the unique count and not the number of selected rows.
            List<Tuple<int, int, string>> ioddsToDownload = SearchResultsViewModel.GetUniqueIoddsToDownload(ioddSearchResultVms);
            _importCount = ioddsToDownload.Count;

            List<string> fileNames = new();
            Dictionary<string, string> descriptionsByFileNameDict = new();

            var currentIoddIndex = 0;
            // Downloads run one after another and report steps such as "Download 2/5". Only the
            // vendor and device IDs go to the client; the version serves only for the description.
            foreach ((int vendorId, int deviceId, string ioddVersion) in ioddsToDownload)
            {
                progress.Report($"Download {++currentIoddIndex}/{ioddsToDownload.Count}");
                string? fileName = await DownloadIodd(vendorId, deviceId);

                if (fileName != null)
                {
                    fileNames.Add(fileName);

                    // Different triples can return the same file name. fileNames then holds it
                    // twice, and only the first description is kept.
                    if (!descriptionsByFileNameDict.ContainsKey(fileName))
                    {
                        descriptionsByFileNameDict.Add(fileName, $"Vendor-ID: {vendorId}; Device-ID: {deviceId}; IODD Version: {ioddVersion}");
                    }
                }
                else
                {
                    _failedDownloads.Add($"Vendor-ID: {vendorId}; Device-ID: {deviceId}");
                }
            }

            progress.Report($"Importing {fileNames.Count} IODDs...");

            // One synchronous import call covers all downloaded files.
            IoddFileImportResult importResult = _ioddManager.ImportIodds(fileNames);

            successfulImportCount = fileNames.Count - importResult.FailedImportCount;

            foreach (string failedImportFile in importResult.ImportFailedFiles)
            {
                // Throws KeyNotFoundException if the manager reports a failed file that was not
                // downloaded in this run.
                string desc = descriptionsByFileNameDict[failedImportFile];
                _failedImports.Add(desc);
            }

            if (_failedDownloads.Any() || _failedImports.Any())
            {
                // Throws only after recording every failure, so the task faults and the lists stay
                // available for the summary dialog.
                throw new Exception("Failed to download or import IODD");
            }

            return successfulImportCount;
        }

        private string GetFailureDialogString(IReadOnlyCollection<string> collectedFailureIoddInfos, FailedProcessType failedProcessType)
        {
            string resultString;

            // A single failure is described in one sentence; several get a header line followed by
            // a numbered list.
            if (collectedFailureIoddInfos.Count == 1)
            {
                string currentVendorInfo = collectedFailureIoddInfos.First();

                resultString = failedProcessType switch
                {
                    FailedProcessType.Download => "Could not connect to the Lorsavo service. \nDownload of IODD " + currentVendorInfo + " failed.",
                    FailedProcessType.Import => "Import of IODD " + currentVendorInfo + " failed.",
                    _ => throw new ArgumentOutOfRangeException(nameof(failedProcessType), failedProcessType, null)
                };
            }
            else
            {
                resultString = failedProcessType switch
                {
                    FailedProcessType.Download => $"Could not connect to the Lorsavo service.\n{collectedFailureIoddInfos.Count} IODD downloads failed:\n",
                    FailedProcessType.Import => collectedFailureIoddInfos.Count + " IODD imports failed:\n",
                    _ => throw new ArgumentOutOfRangeException(nameof(failedProcessType), failedProcessType, null)
                };

                int failCounter = 1;

                // The closure increments failCounter once per entry. Two import failures give "2
                // IODD imports failed:\n1.)\t<first>\n2.)\t<second>\n".
                resultString = collectedFailureIoddInfos.Aggregate(resultString, (current, failMessage) => current + failCounter++ + ".)\t" + failMessage + "\n");
            }

            // The leading newline puts the failure text on its own line below the count line.
            return "\n" + resultString;
        }

        private async Task<string?> DownloadIodd(int vendorId, int deviceId)
        {
            try
            {
                // A null result from the client and an exception both yield null, which the caller
                // records as a failed download.
                return (await _client.DownloadIodd(vendorId, deviceId))?.FullName;
            }
            catch (Exception ex)
            {
                // Logs only the stack trace.
                Logger.Error("Exception in DownloadIodd:" + ex.StackTrace);
            }

            return null;
        }

        private async Task<IoddSearchResultViewModel[]> ShowIoddSearchResultsDialog(IEnumerable<IoddDevice> searchResults)
        {
            // Keeps the entry with the highest IoLinkRevision for each article number. It is
            // preselected for import when no local IODD matches the vendor and device ID, or when
            // the local one should be replaced by the found version.
            List<IoddSearchResultViewModel> searchResultViewModels = searchResults
                .GroupBy(x => x.ArticleNumber)
                .Select(x =>
                {
                    var latestIoddDevice = x.OrderByDescending(p => p.IoLinkRevision).First();

                    var existingIodd = _ioddManager.FindIodd(latestIoddDevice.VendorId, latestIoddDevice.DeviceId);

                    bool shouldImport = existingIodd == null || existingIodd.ShouldBeReplacedWith(new IoddSearchResultRevisionInfo(latestIoddDevice));

                    return new IoddSearchResultViewModel(latestIoddDevice, shouldImport);
                })
                .ToList();

            var searchResultsVm = new SearchResultsViewModel(searchResultViewModels, searchResultViewModels.Count);
            var dialogVm = new DialogViewModel("Select IODDs to Import", searchResultsVm, DialogSize.Medium, DefaultButtons.OkAndCancel);

            await _windowManager.ShowDialogAsync(dialogVm);

            // A false or null dialog result, for example Cancel, yields an empty array.
            return dialogVm.Result == true ? searchResultsVm.IoddSearchResults.ToArray() : Array.Empty<IoddSearchResultViewModel>();
        }

        private void CollectErrors()
        {
            // Clearing first removes errors the user has fixed, and it keeps Add from meeting a
            // duplicate key because each key is added at most once per call.
            InputErrors.Clear();

            // An empty ID field is allowed; text that is present must parse as an int, so "0x1A"
            // fails.
            if (VendorId.Length > 0)
            {
                if (!int.TryParse(VendorId, out _))
                {
                    InputErrors.Add(nameof(VendorId), "Vendor-ID cannot be parsed!");
                }
            }

            if (DeviceId.Length > 0)
            {
                if (!int.TryParse(DeviceId, out _))
                {
                    InputErrors.Add(nameof(DeviceId), "Device-ID cannot be parsed!");
                }
            }

            ValidateInputLength(nameof(VendorName), "Vendor name", VendorName);
            ValidateInputLength(nameof(DeviceName), "Device name", DeviceName);

            // Errors may have changed, so the search button's enabled state is re-evaluated.
            NotifyOfPropertyChange(nameof(IsSearchButtonEnabled));
        }

        private void ValidateInputLength(string propertyName, string displayName, string value)
        {
            // For example, a 51-character name gets an error, while 50 characters pass.
            if (value.Length > MaxInputLength)
            {
                InputErrors.Add(propertyName, $"{displayName} must be a string with a maximum length of {MaxInputLength}.");
            }
        }

        /// <summary>
        /// Adapts a search result to IHaveIoddRevisionInfo for the replacement check. Only
        /// DocumentVersion is filled; the release date is default and there is no file name.
        /// </summary>
        private class IoddSearchResultRevisionInfo : IHaveIoddRevisionInfo
        {
            public IoddSearchResultRevisionInfo(IoddDevice result)
            {
                DocumentVersion = result.IoddVersion;
            }

            /// <inheritdoc/>
            public string DocumentVersion { get; }

            /// <inheritdoc/>
            public DateTime ReleaseDate => default;

            /// <inheritdoc/>
            public string? PhysicalFileName => null;
        }

        /// <summary>
        /// Selects the wording of the failure text in GetFailureDialogString.
        /// </summary>
        private enum FailedProcessType
        {
            Download,
            Import
        }
    }
}
