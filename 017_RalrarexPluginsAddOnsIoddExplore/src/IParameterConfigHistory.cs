/*
 * Declares a parameter file history that is loaded for a vendor id and sensor id, exposes items
 * with a selection that raises a change event, and supports adding, loading and deleting by file
 * path.
 */
using System;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public interface IParameterConfigHistory
    {
        event EventHandler SelectedFileChanged;

        RangeObservableCollection<ParameterHistoryItemViewModel> Items { get; }

        ParameterHistoryItemViewModel SelectedFile { get; set; }

        void LoadHistory(string vendorId, string sensorId);

        void LoadFile(string filePath);

        void AddToTop(ParameterHistoryItemViewModel historyItem);

        void DeleteItem(string filePath);
    }
}
