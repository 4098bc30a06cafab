/*
 * Keeps the list of recently used parameter files for the loaded vendor and sensor, mirrored in
 * the persisted UsedParameterFileHistoryConfiguration keyed by vendor id. LoadHistory must run
 * before LoadFile, selection or deletion, since it sets the vendor and sensor ids they read.
 * Setting SelectedFile moves that file to the front of the stored list and raises
 * SelectedFileChanged. LoadHistory either rebuilds Items or merges stored changes into it.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class ParameterConfigHistory : IParameterConfigHistory
    {
        protected const int HistoryDisplayLimit = 10;
        /// <summary>
        /// Two entries are equal when their file paths are equal, which the merge needs because
        /// each read of the stored history builds new view model instances.
        /// </summary>
        private static readonly IEqualityComparer<ParameterHistoryItemViewModel> _comparer = new SelectiveMemberEqualityComparer<ParameterHistoryItemViewModel>(
            x => x.FilePath);

        private readonly IConfigurationService _configurationService;
        private string _loadedSensorId;
        private string _loadedVendorId;
        private ParameterHistoryItemViewModel _selectedFile;

        public RangeObservableCollection<ParameterHistoryItemViewModel> Items { get; } = new RangeObservableCollection<ParameterHistoryItemViewModel>();

        public ParameterConfigHistory(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public event EventHandler SelectedFileChanged;
        public ParameterHistoryItemViewModel SelectedFile
        {
            get => _selectedFile;
            set
            {
                // Only the same reference is skipped; assigning a different instance with the same
                // path still persists and raises the event.
                if (_selectedFile == value)
                {
                    return;
                }

                _selectedFile = value;
                // The empty-path placeholder used after a refresh or removal is skipped by
                // UpdateItemInHistory, so it never reaches the stored history.
                UpdateItemInHistory(_selectedFile.FilePath);
                InvokeSelectedFileChanged();
            }
        }

        public void LoadHistory(string vendorId, string sensorId)
        {
            foreach (var item in Items)
            {
                item.UpdatePresentStatus();
            }

            // A vendor or sensor change, or a selected file that is no longer on disk, forces a
            // full rebuild that also clears the selection; otherwise the list is merged and the
            // selection is kept.
            if (vendorId != _loadedVendorId || sensorId != _loadedSensorId || !SelectedFile.FilePresent)
            {
                RefreshHistory(vendorId, sensorId);
            }
            else
            {
                UpdateHistory(vendorId, sensorId);
            }
        }

        public void LoadFile(string filePath)
        {
            var data = _configurationService.Import<ParameterConfiguration>(filePath, false);
            var compatibilityId =
                ((DeviceCompatibilityInformation)data.Setups[0].Settings[nameof(DeviceCompatibilityInformation)])
                .CompatibilityId;
            // The compatibility id is split on underscores, so "12_345" gives vendor "12" and
            // sensor "345"; a file for any other device throws.
            var vendorId = compatibilityId.Split('_')[0];
            var sensorId = compatibilityId.Split('_')[1];

            if (!vendorId.Equals(_loadedVendorId) || !sensorId.Equals(_loadedSensorId))
            {
                throw new DeviceCompatibilityException();
            }

            // A path that is already listed is selected as the existing entry; otherwise it is
            // added on top and selected.
            foreach (var item in Items)
            {
                if (item.FilePath.Equals(filePath))
                {
                    SelectedFile = item;
                    return;
                }
            }

            AddToHistoryAndSelectItem(filePath);
        }

        public void AddToTop(ParameterHistoryItemViewModel historyItem)
        {
            Items.Insert(0, historyItem);
        }

        public void DeleteItem(string filePath)
        {
            // The stored entry is removed first, then the visible one; deleting the selected file
            // resets the selection to the placeholder.
            RemoveItemFromConfigFile(filePath);
            RemoveItem(filePath);
        }

        public void AddToHistoryAndSelectItem(string filePath)
        {
            if (SelectedFile != null && SelectedFile.FilePath.Equals(filePath))
            {
                return;
            }

            // If the path is already listed, no entry is inserted, but the new instance still
            // becomes the selection.
            var itemVm = new ParameterHistoryItemViewModel(_loadedSensorId, filePath);
            if (!Items.Any(x => x.FilePath.Equals(itemVm.FilePath)))
            {
                AddToTop(itemVm);
            }

            SelectedFile = itemVm;
        }

        private void UpdateHistory(string vendorId, string sensorId)
        {
            var freshData = GetFreshHistoryFromConfig(vendorId, sensorId);
            // Example: stored [C, D, A, B] against Items [A, B, X] removes X; TakeWhile yields the
            // leading unknown entries C and D, while unknown entries that appear after a known one
            // go to itemsToMove and are appended at the end.
            var itemsToRemove = Items.Except(freshData, _comparer).ToList();
            var itemsToAdd = freshData.TakeWhile(x => !Items.Contains(x, _comparer)).ToList();
            var itemsToMove = freshData.Except(Items, _comparer).Except(itemsToAdd, _comparer).ToArray();

            // The selected file is kept even if it left the stored history, and one new entry, if
            // any, is dropped to keep the count.
            if (itemsToRemove.Contains(SelectedFile))
            {
                itemsToRemove.Remove(SelectedFile);
                if (itemsToAdd.Count > 0)
                {
                    itemsToAdd.RemoveAt(itemsToAdd.Count - 1);
                }
            }

            // Reversing before inserting each item at index 0 restores stored order at the top: D
            // goes in first, then C, giving [C, D, A, B].
            itemsToAdd.Reverse();
            foreach (var item in itemsToRemove)
            {
                RemoveItem(item.FilePath);
            }
            foreach (var item in itemsToAdd)
            {
                AddToTop(item);
            }
            Items.AddRange(itemsToMove);
        }

        private void RemoveItem(string filePath)
        {
            foreach (var item in Items)
            {
                if (item.FilePath.Equals(filePath))
                {
                    if (item.FilePath.Equals(SelectedFile.FilePath))
                    {
                        SelectedFile = new ParameterHistoryItemViewModel(null, string.Empty);
                    }

                    Items.Remove(item);
                    // Returning right after Remove keeps the foreach from advancing over a
                    // modified collection.
                    return;
                }
            }
        }

        private void RefreshHistory(string vendorId, string sensorId)
        {
            Items.Clear();
            Items.AddRange(GetFreshHistoryFromConfig(vendorId, sensorId));

            // The ids are stored before the selection is reset, so later persistence uses the new
            // vendor and sensor.
            _loadedVendorId = vendorId;
            _loadedSensorId = sensorId;
            SelectedFile = new ParameterHistoryItemViewModel(null, string.Empty);
        }

        private IEnumerable<ParameterHistoryItemViewModel> GetFreshHistoryFromConfig(string vendorId,
            string sensorId)
        {
            var historyConfig = _configurationService.GetConfig<UsedParameterFileHistoryConfiguration>();
            if (!historyConfig.TryGetValue(vendorId, out var historyItems))
            {
                return Enumerable.Empty<ParameterHistoryItemViewModel>();
            }

            // Stored lists are newest first, so Take keeps the ten most recent files for the
            // sensor; the sequence is lazy and builds new view models on each enumeration.
            return historyItems
                .Where(historyItem => historyItem.SensorId.Equals(sensorId))
                .Take(HistoryDisplayLimit)
                .Select(x => new ParameterHistoryItemViewModel(x.SensorId, x.FilePath));
        }

        private void UpdateItemInHistory(string filePath)
        {
            if (filePath.IsNullOrEmpty())
            {
                return;
            }

            var historyItems = _configurationService.GetConfig<UsedParameterFileHistoryConfiguration>();
            if (!historyItems.ContainsKey(_loadedVendorId))
            {
                historyItems.Add(_loadedVendorId, new List<ParameterConfigHistoryItem>());
            }

            var itemList = historyItems[_loadedVendorId];
            // Removing by path alone and then inserting at index 0 keeps each path once per vendor
            // and puts the latest selection first, the order GetFreshHistoryFromConfig relies on.
            itemList.RemoveAll(x => x.FilePath.Equals(filePath));
            itemList.Insert(0, new ParameterConfigHistoryItem(_loadedSensorId, filePath));

            _configurationService.SetConfig(historyItems);
        }

        private void RemoveItemFromConfigFile(string filePath)
        {
            var historyItems = _configurationService.GetConfig<UsedParameterFileHistoryConfiguration>();
            if (!historyItems.TryGetValue(_loadedVendorId, out var itemList))
            {
                return;
            }

            // Unlike UpdateItemInHistory, this removal matches both the sensor and the path.
            itemList.RemoveAll(x => x.SensorId == _loadedSensorId && x.FilePath == filePath);

            _configurationService.SetConfig(historyItems);
        }

        private void InvokeSelectedFileChanged()
        {
            SelectedFileChanged?.Invoke(this, null);
        }
    }
}
