/*
 * Provides the file history panel for an IODD parameter preview, plus the view model for each
 * history row. UpdateCurrentItem loads the history for the current vendor and device. Picking a
 * row writes it into the history object, and the history's SelectedFileChanged event flows back
 * into SelectedFile, where a path comparison stops the round trip. Removing the selected row first
 * raises a reset event so that listeners show defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.Events;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public class ParameterFolderViewModel : GroupContentViewModelBase, IParameterConfigSource
    {
        private readonly IParameterConfigHistory _parameterConfigHistory;
        private ParameterHistoryItemViewModel _selectedFile;

        public ParameterFolderViewModel(IParameterConfigHistory parameterConfigHistory)
        {
            _parameterConfigHistory = parameterConfigHistory;
        }

        public event EventHandler<ParameterConfigChangedEventArgs> ParameterConfigChanged;

        public override string DisplayName => "File History";

        public override int SortingIndex => 2;

        public RangeObservableCollection<ParameterHistoryItemViewModel> ParameterFileHistory =>
            _parameterConfigHistory.Items;

        /// <summary>
        /// Forwards each non-null choice to the history object, whose change event is how other
        /// listeners learn about it.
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
                _parameterConfigHistory.SelectedFile = value;
            }
        }

        public bool AnyHistory => ParameterFileHistory.Any();

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is IoddParameterPreviewDocViewModel;

        public override void Dispose()
        {
            _parameterConfigHistory.SelectedFileChanged -= ParameterConfigHistory_SelectedFileChanged;
            base.Dispose();
        }

        /// <summary>
        /// Parts of the item that are missing yield empty ids, so LoadHistory can receive empty
        /// strings for the vendor, the device or both.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            var vendorId = string.Empty;
            var deviceId = string.Empty;
            if (item is IoddEntryViewModel ioddEntryViewModel)
            {
                vendorId = ioddEntryViewModel.VendorId.ToString();
            }

            if (item.ItemModel is IoddIndexInfo ioddIndexInfo)
            {
                deviceId = ioddIndexInfo.DeviceId.ToString();
            }

            _parameterConfigHistory.LoadHistory(vendorId, deviceId);

            Refresh();
        }

        /// <summary>
        /// Matches by path rather than by reference and stops at the first match. If that entry is
        /// the selected one, listeners are reset to defaults before the entry is deleted.
        /// </summary>
        public void RemoveItem(ParameterHistoryItemViewModel historyItem)
        {
            var filePath = historyItem.FilePath;
            foreach (var history in ParameterFileHistory)
            {
                if (history.FilePath.Equals(filePath))
                {
                    if (history == SelectedFile)
                    {
                        ResetParameterViewDefaults();
                    }

                    _parameterConfigHistory.DeleteItem(filePath);
                    Refresh();
                    break;
                }
            }
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            _parameterConfigHistory.SelectedFileChanged += ParameterConfigHistory_SelectedFileChanged;
            return base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// The null check is needed because no placeholder is assigned in the constructor here.
        /// Equal paths return early, so the setter does not write the same item back to the
        /// history.
        /// </summary>
        private void ParameterConfigHistory_SelectedFileChanged(object sender, EventArgs e)
        {
            if (SelectedFile != null && SelectedFile.FilePath.Equals(_parameterConfigHistory.SelectedFile.FilePath))
            {
                return;
            }

            SelectedFile = _parameterConfigHistory.SelectedFile;
            Refresh();
        }

        private void ResetParameterViewDefaults()
        {
            ParameterConfigChanged?.Invoke(this,
                new ParameterConfigChangedEventArgs(string.Empty, null, true, true));
        }
    }

    /// <summary>
    /// Describes one history entry. Its properties are plain and raise no change notification, so
    /// FilePresent reflects the disk only at construction or after UpdatePresentStatus.
    /// </summary>
    public class ParameterHistoryItemViewModel
    {
        /// <summary>
        /// An empty path gives an empty name and sets FilePresent to false, since File.Exists
        /// returns false for an empty string.
        /// </summary>
        public ParameterHistoryItemViewModel(string id, string path)
        {
            SensorId = id;
            FilePath = path;
            FileName = GetFileName(path);
            FilePresent = File.Exists(FilePath);
        }

        public string SensorId { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public bool FilePresent { get; set; }

        /// <summary>
        /// Returns the name part of the path, so a path ending in sets\a.parameter gives
        /// "a.parameter"; a null or empty path gives an empty string.
        /// </summary>
        private static string GetFileName(string filePath)
        {
            if (filePath.IsNullOrEmpty())
            {
                return string.Empty;
            }

            return new FileInfo(filePath).Name;
        }

        public void UpdatePresentStatus()
        {
            FilePresent = File.Exists(FilePath);
        }
    }
}
