/*
 * Builds the value row for one octet. For every bit an entry has in that octet it adds a
 * SubIndexValueColumnViewModel tied to the matching process variable, then fills the rest of the
 * eight columns with empty placeholders. It subscribes to ValueChanged on each variable whose Id
 * matches an entry and refreshes only the cells bound to the sender. Dispose removes those
 * subscriptions; without it the variables keep referencing this row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;
using Caliburn.Micro;
using Math = System.Math;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

public class OctetSubIndexValueRowViewModel : PropertyChangedBase, IDisposable
{
    private readonly int _currentOctetStartingOffset;
    private IEnumerable<ISensorVariable> _activeVariables;

    public OctetSubIndexValueRowViewModel(int currentOctetStartingOffset, int currentOctet,
        List<DataViewerEntryViewModel> currentOctetEntryViewModelList, IEnumerable<ISensorVariable> processVariables)
    {
        _currentOctetStartingOffset = currentOctetStartingOffset;
        // Materialised once so the variables are not enumerated again. With null variables no cell
        // is tied to a variable, so all eight columns become placeholders.
        var sensorVariables = processVariables?.ToArray();
        if (sensorVariables != null)
        {
            AssignProcessVariables(currentOctet, currentOctetEntryViewModelList, sensorVariables);
        }

        // Runs after the real cells are added, so it only fills the indexes 0 to 7 that no cell
        // took.
        FillNonExistingValues();
    }

    public BindableCollection<SubIndexValueColumnViewModel> ColumnItems { get; } =
        new BindableCollection<SubIndexValueColumnViewModel>();

    public void Dispose()
    {
        // Nothing was subscribed when no variables were given.
        if (_activeVariables == null)
        {
            return;
        }

        foreach (ISensorVariable activeVariable in _activeVariables)
        {
            activeVariable.ValueChanged -= ActiveVariable_ValueChanged;
        }
    }

    private void FillNonExistingValues()
    {
        // One octet is composed of 8 bit, fill non existing columns with null
        for (int i = 0; i < 8; i++)
        {
            if (ColumnItems.Any(x => x.ColumnIndex == i) == false)
            {
                ColumnItems.Add(new SubIndexValueColumnViewModel(i, 0, null));
            }
        }
    }

    private void AssignProcessVariables(int currentOctet,
        List<DataViewerEntryViewModel> currentOctetEntryViewModelList, ISensorVariable[] sensorVariables)
    {
        // Only variables whose Id matches one of this octet's entries are subscribed.
        _activeVariables = sensorVariables
            .Where(x => currentOctetEntryViewModelList.Any(y => y.Id.Equals(x.Id)))
            .ToArray();
        foreach (ISensorVariable activeVariable in _activeVariables)
        {
            activeVariable.ValueChanged += ActiveVariable_ValueChanged;
        }

        foreach (DataViewerEntryViewModel entryVm in currentOctetEntryViewModelList)
        {
            // Here variables are matched to entries by item name, not by Id as above. With no name
            // match the cells get a null variable and stay empty.
            ISensorVariable relatedProcessVariable = _activeVariables.FirstOrDefault(x => x.Item.Name.Equals(entryVm.Name));
            foreach (var bitOffset in entryVm.Octet.ElementBitDescriptions)
            {
                if (bitOffset.Octet == currentOctet)
                {
                    // Same column mapping as the name row, so each value cell lines up under its
                    // name cell.
                    int columnIndex = Math.Max(7, _currentOctetStartingOffset) - bitOffset.BitOffset;
                    ColumnItems.Add(new SubIndexValueColumnViewModel(columnIndex, bitOffset.ElementBit,
                        relatedProcessVariable));
                }
            }
        }
    }

    private void ActiveVariable_ValueChanged(object sender, ValueChangedEventArgs e)
    {
        UpdateLinkedViewModels(sender);
    }

    private void UpdateLinkedViewModels(object sender)
    {
        // Compares by reference, so only cells bound to the sender instance are refreshed.
        foreach (SubIndexValueColumnViewModel subIndexColumn in ColumnItems.Where(x => x.DisplayVariable == sender))
        {
            subIndexColumn.UpdateDisplayedValue();
        }
    }
}
