/*
 * Backs a search-result dialog. It keeps the full list of result view models and displays a
 * filtered copy. The filter can hide results that cannot be imported and can merge results that
 * share a vendor and device ID into one combined row. Every selection change or combine toggle
 * recounts the distinct importable IODDs that are selected. Import is enabled only for a count
 * from 1 to MaxDownloadableIodds, and the over-limit flag is set above it. Combined rows are new
 * view models built from each group, so their selection is separate from the rows they replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels
{
    public class SearchResultsViewModel : Screen, IHaveOwnDialogButtons
    {
        /// <summary>
        /// Caps how many names and article numbers appear in a combined row's tooltips.
        /// </summary>
        private const int MaxTooltipItems = 25;

        private readonly DialogButtonDefinition _importButton;
        private readonly List<IoddSearchResultViewModel> _ioddSearchResultsVm;

        private bool _combineDeviceIds;
        private bool _hideImportedIodds;

        private int _importCount;
        private bool _isOverDownloadLimit;

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

        public SearchResultsViewModel(List<IoddSearchResultViewModel> ioddSearchResultsVm, int totalResultCount)
        {
            _ioddSearchResultsVm = ioddSearchResultsVm;

            TotalResultsCount = totalResultCount;

            IoddSearchResults = new RangeObservableCollection<IoddSearchResultViewModel>();
            IoddSearchResults.AddRange(_ioddSearchResultsVm);

            _importButton = new DialogButtonDefinition("Import", null, true, null, false) {IsEnabled = false};
            DialogButtonDefinitions.Add(_importButton);
            OnItemSelectedCommand = new DelegateCommand(UpdateImportCountImportButtonAndIsOverDownloadLimit);

            // When nothing in the results can be imported, the disabled button explains why.
            if (!_ioddSearchResultsVm.Any(x => x.CanBeImported))
            {
                _importButton.Tooltip = "All IODDs are imported";
            }
        }

        public int MaxDownloadableIodds => 50;

        public int ImportCount
        {
            get => _importCount;
            private set => Set(ref _importCount, value);
        }

        public bool IsOverDownloadLimit
        {
            get => _isOverDownloadLimit;
            set => Set(ref _isOverDownloadLimit, value);
        }

        public bool HideImportedIodds
        {
            get => _hideImportedIodds;
            set
            {
                Set(ref _hideImportedIodds, value);
                // Hiding only removes rows that cannot be imported, and the import count already
                // ignores those, so no recount is needed here.
                FilterResults();
            }
        }

        public bool CombineDeviceIds
        {
            get => _combineDeviceIds;
            set
            {
                Set(ref _combineDeviceIds, value);
                FilterResults();
                NotifyOfPropertyChange(nameof(ListedLabel));
                // Combining replaces rows with fresh, unselected view models, and turning it off
                // restores the originals with their earlier selection, so the count must be
                // recomputed against the new list.
                UpdateImportCountImportButtonAndIsOverDownloadLimit();
            }
        }

        public ICommand OnItemSelectedCommand { get; private set; }

        public RangeObservableCollection<IoddSearchResultViewModel> IoddSearchResults { get; }

        public int TotalResultsCount { get; }

        public int ListedResultsCount => IoddSearchResults.Count;

        public string ListedLabel => CombineDeviceIds ? "Number of IODDs listed:" : "Number of articles listed:";

        private void FilterResults()
        {
            IoddSearchResults.Clear();
            // The full list in _ioddSearchResultsVm is never changed; the shown collection is
            // rebuilt from it each time.
            var listToAdd = HideImportedIodds ? _ioddSearchResultsVm.Where(i => i.CanBeImported) : _ioddSearchResultsVm;
            if (CombineDeviceIds)
            {
                listToAdd = FilterDuplicateDeviceIds(listToAdd);
            }
            IoddSearchResults.AddRange(listToAdd);
            NotifyOfPropertyChange(nameof(ListedResultsCount));
        }

        private void UpdateImportCountImportButtonAndIsOverDownloadLimit()
        {
            ImportCount = GetUniqueIoddsToDownload(IoddSearchResults)?.Count ?? 0;

            // For example, 0 selected leaves Import disabled, 50 enables it, and 51 disables it
            // and sets IsOverDownloadLimit.
            _importButton.IsEnabled = ImportCount > 0 && ImportCount <= MaxDownloadableIodds;
            IsOverDownloadLimit = ImportCount > MaxDownloadableIodds;
        }

        public static List<Tuple<int, int, string>> GetUniqueIoddsToDownload(IReadOnlyCollection<IoddSearchResultViewModel> ioddSearchResult)
        {
            // Keeps only selected, importable rows and reduces them to the first row per
            // vendor/device pair. For example, two selected articles with vendor 1 and device 2
            // give one tuple (1, 2, version of the first).
            return ioddSearchResult
                .Where(item => item.IsSelected && item.CanBeImported)
                .DistinctBy(vm => new {vm.VendorId, vm.DeviceId})
                .Select(model => new Tuple<int, int, string>(model.VendorId, model.DeviceId, model.IoddVersion))
                .ToList();
        }

        private static IEnumerable<IoddSearchResultViewModel> FilterDuplicateDeviceIds(IEnumerable<IoddSearchResultViewModel> ioddSearchResult)
        {
            // GroupBy keeps the order in which each pair first appears; groups of one are passed
            // through unchanged.
            return ioddSearchResult
                .GroupBy(item => new {item.VendorId, item.DeviceId}) // combine {VendorId, DeviceId}
                .Select(g => g.ToList())
                .Select(group => group.Count > 1 ? CombineIoddSearchResults(group) : group.First())
                .ToList();
        }

        private static IoddSearchResultViewModel CombineIoddSearchResults(IReadOnlyCollection<IoddSearchResultViewModel> ioddSearchResultViewModelList)
        {
            var deviceNamesBuilder = new List<string>();
            var articleNumbersBuilder = new List<string>();
            var ioLinkRevision = string.Empty;
            var ioddVersion = string.Empty;
            foreach (var ioddSearchResult in ioddSearchResultViewModelList)
            {
                deviceNamesBuilder.Add(ioddSearchResult.DeviceName);
                articleNumbersBuilder.Add(ioddSearchResult.ArticleNumber);

                // get highest IoLinkRevision
                if (string.Compare(ioddSearchResult.IoLinkRevision, ioLinkRevision, StringComparison.Ordinal) > 0)
                {
                    ioLinkRevision = ioddSearchResult.IoLinkRevision;
                }

                // get highest IoddVersion
                if (string.Compare(ioddSearchResult.IoddVersion, ioddVersion, StringComparison.Ordinal) > 0)
                {
                    ioddVersion = ioddSearchResult.IoddVersion;
                }
            }

            var combinedVm = CreateCombinedSearchResultViewModel(ioddSearchResultViewModelList, ioLinkRevision, ioddVersion);

            AddTooltips(combinedVm, deviceNamesBuilder, articleNumbersBuilder);

            // For example, a group of 3 rows gets " (+2 others)".
            AddOthersInfo(combinedVm, (ioddSearchResultViewModelList.Count - 1));

            return combinedVm;
        }

        private static IoddSearchResultViewModel CreateCombinedSearchResultViewModel(IReadOnlyCollection<IoddSearchResultViewModel> ioddSearchResultViewModelList,
            string ioLinkRevision, string ioddVersion)
        {
            // Vendor, device ID, device name and article number all come from the first row of the
            // group.
            var firstResult = ioddSearchResultViewModelList.First();
            var vendorId = firstResult.VendorId;
            var vendorName = firstResult.VendorName;

            // The highest revision and highest version may come from different rows. The code
            // prefers a row holding both, then one with the revision, then one with the version.
            var matchingIodd = ioddSearchResultViewModelList.FirstOrDefault(iodd => iodd.IoLinkRevision == ioLinkRevision && iodd.IoddVersion == ioddVersion);

            matchingIodd ??= ioddSearchResultViewModelList.FirstOrDefault(iodd => iodd.IoLinkRevision == ioLinkRevision);

            matchingIodd ??= ioddSearchResultViewModelList.FirstOrDefault(iodd => iodd.IoddVersion == ioddVersion);

            var combinedSearchResult = new IoddDevice(vendorId, firstResult.DeviceId, vendorName, firstResult.DeviceName,
                firstResult.ArticleNumber, matchingIodd?.IoLinkRevision, matchingIodd?.IoddVersion);

            // If no row matched, revision and version stay null and the combined row counts as
            // importable.
            return new IoddSearchResultViewModel(combinedSearchResult, matchingIodd?.CanBeImported ?? true);
        }

        private static void AddTooltips(IoddSearchResultViewModel vm, List<string> deviceNames, List<string> articleNumbers)
        {
            var deviceNameTooltip = string.Join("\n", deviceNames.Take(MaxTooltipItems));
            var articleNumberTooltip = string.Join("\n", articleNumbers.Take(MaxTooltipItems));
            // Both tooltips are truncated by the device-name count, which equals the article count
            // because both lists get one entry per row. For example, 30 rows show 25 lines
            // followed by "...".
            if (deviceNames.Count > MaxTooltipItems)
            {
                deviceNameTooltip += "\n...";
                articleNumberTooltip += "\n...";
            }

            vm.DeviceNameTooltip = deviceNameTooltip;
            vm.ArticleNumberTooltip = articleNumberTooltip;
        }

        private static void AddOthersInfo(IoddSearchResultViewModel vm, int othersCount)
        {
            var newInfo = $" (+{othersCount} others)";
            vm.OtherDeviceNames = newInfo;
            vm.OtherArticleNumbers = newInfo;
        }
    }
}
