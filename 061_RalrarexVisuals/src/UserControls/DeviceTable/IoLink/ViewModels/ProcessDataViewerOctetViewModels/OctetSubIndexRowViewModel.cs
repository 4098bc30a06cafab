/*
 * Builds the row of variable-name cells for one octet. Each entry passed in becomes a
 * SubIndexColumnViewModel placed at the column of its first bit description in this octet. Each
 * cell spans as many columns as the entry has bits in this octet. The cells are created once in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

public class OctetSubIndexRowViewModel : PropertyChangedBase
{
    private readonly int _currentOctet;
    private readonly int _currentOctetStartingOffset;

    public OctetSubIndexRowViewModel(
        int currentOctet,
        int currentOctetStartingOffset,
        IEnumerable<DataViewerEntryViewModel> currentOctetVariables)
    {
        _currentOctet = currentOctet;
        _currentOctetStartingOffset = currentOctetStartingOffset;
        foreach (DataViewerEntryViewModel subIndexViewModel in currentOctetVariables)
        {
            ColumnItems.Add(CreateSubIndexColumnObject(subIndexViewModel));
        }
    }

    public BindableCollection<SubIndexColumnViewModel> ColumnItems { get; } =
        new BindableCollection<SubIndexColumnViewModel>();

    private SubIndexColumnViewModel CreateSubIndexColumnObject(DataViewerEntryViewModel variable)
    {
        string id = variable.Id;
        string title = variable.Name;
        System.Windows.Media.Brush subIndexColor = variable.IndexColor;
        // Columns count from the octet's starting offset on the left: with 16 bits, octet 0 starts
        // at 15, so offset 15 maps to column 0 and offset 8 to column 7. A start below 7 is raised
        // to 7, so 4 bits (start 3) land in columns 4 to 7. Each entry must have a bit in this
        // octet, or First throws.
        int columnIndex = Math.Max(7, _currentOctetStartingOffset) - variable.Octet.ElementBitDescriptions.First(x => x.Octet == _currentOctet).BitOffset;
        // The span counts only this entry's bits inside the current octet.
        int columnSpan = variable.Octet.ElementBitDescriptions.Count(x => x.Octet == _currentOctet);
        return new SubIndexColumnViewModel(id, title, subIndexColor, columnIndex, columnSpan);
    }
}
