/*
 * Builds one display row of element-bit columns for a single octet. Each entry's element-bit
 * descriptions whose octet matches this row's octet become columns, and the row is shown only when
 * a column is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;
using Ralrarex.Visuals.Utils.ProcessDataViewer;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

public class ElementBitRowViewModel : PropertyChangedBase
{
    private readonly int _currentOctet;
    private bool _isVisible;

    public BindableCollection<ElementBitInfoColumnViewModel> ColumnItems { get; } = new();

    public ElementBitRowViewModel(int currentOctet, int currentOctetStartingOffset, List<DataViewerEntryViewModel> entryViewModelList)
    {
        _currentOctet = currentOctet;

        foreach (var entryViewModel in entryViewModelList)
        {
            GenerateElementBitInfo(currentOctetStartingOffset, entryViewModel);
        }
        // An empty row stays hidden, and a row whose columns are all hidden stays hidden too.
        IsVisible = ColumnItems.Count != 0 && ColumnItems.Any(x => x.IsVisible);
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }

    private void GenerateElementBitInfo(int currentOctetStartingOffset, DataViewerEntryViewModel vm)
    {
        foreach (var elementBitDescription in vm.Octet.ElementBitDescriptions)
        {
            // An entry of size 1 is treated as boolean, and every column created from that entry
            // carries this flag.
            var isBoolean = vm.Size == 1;
            if (elementBitDescription.Octet == _currentOctet)
                ColumnItems.Add(new ElementBitInfoColumnViewModel(Math.Max(currentOctetStartingOffset, 7) - elementBitDescription.BitOffset, elementBitDescription.ElementBit, isBoolean));
        }
    }
}
