/*
 * Describes one octet of a device's process data and builds its four rows once in the constructor:
 * bit offsets, values, variable names and element bits. The value, name and element-bit rows get
 * the same starting bit offset, derived from the total size and octet number, to place bits in
 * columns, and the bit-offset row gets it too. HasSensor records whether process variables were
 * supplied.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;
using Math = System.Math;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

public class ProcessDataOctetViewModel : PropertyChangedBase
{
    private readonly List<DataViewerEntryViewModel> _currentOctetEntryViewModelList;
    private readonly int _processDataSize;
    private readonly IEnumerable<ISensorVariable> _processVariables;
    private OctetBitInfoRowViewModel _bitOffsetRow;
    private ElementBitRowViewModel _elementBitRow;
    private bool _isSelected;
    private OctetSubIndexRowViewModel _subIndexRow; // Specific variable names for certain bits
    private OctetSubIndexValueRowViewModel _subIndexValueRow;

    public ProcessDataOctetViewModel(int currentOctet, int processDataSize,
        List<DataViewerEntryViewModel> entryViewModelList, IEnumerable<ISensorVariable> processVariables)
    {
        CurrentOctet = currentOctet;
        _processDataSize = processDataSize;
        _currentOctetEntryViewModelList = entryViewModelList;
        _processVariables = processVariables;
        // False when the caller passed null variables, in which case the value row shows only
        // placeholders.
        HasSensor = processVariables != null;
        OctetDescription = $"Octet {CurrentOctet}";
        GenerateChildren();
    }

    public int CurrentOctet { get; }

    public bool HasSensor { get; }

    public string OctetDescription { get; }

    public OctetSubIndexRowViewModel SubIndexRow
    {
        get => _subIndexRow;
        set => Set(ref _subIndexRow, value);
    }

    public ElementBitRowViewModel ElementBitRow
    {
        get => _elementBitRow;
        set => Set(ref _elementBitRow, value);
    }

    public OctetBitInfoRowViewModel BitOffsetRow
    {
        get => _bitOffsetRow;
        set => Set(ref _bitOffsetRow, value);
    }

    public OctetSubIndexValueRowViewModel SubIndexValueRow
    {
        get => _subIndexValueRow;
        set => Set(ref _subIndexValueRow, value);
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    private void GenerateChildren()
    {
        // Offsets count down from the highest bit: with 24 bits, octet 0 starts at 23, octet 1 at
        // 15 and octet 2 at 7.
        int processDataStartingOffset = _processDataSize - 1 - CurrentOctet * 8;
        // 8 when the size is a multiple of 8, otherwise the remainder, e.g. 12 bits give 4. Only
        // BitOffsetRow receives it.
        int octetRowSize = _processDataSize % 8 == 0 ? 8 : _processDataSize % 8;
        BitOffsetRow = new OctetBitInfoRowViewModel(processDataStartingOffset, octetRowSize);
        // The value row also receives the process variables, which may be null, and subscribes to
        // their changes.
        SubIndexValueRow = new OctetSubIndexValueRowViewModel(processDataStartingOffset, CurrentOctet,
            _currentOctetEntryViewModelList, _processVariables);
        SubIndexRow = new OctetSubIndexRowViewModel(CurrentOctet, processDataStartingOffset,
            _currentOctetEntryViewModelList);
        ElementBitRow = new ElementBitRowViewModel(CurrentOctet, processDataStartingOffset,
            _currentOctetEntryViewModelList);
    }
}
