/*
 * Holds one cell of an octet's bit-offset row; CompactVisibility is true only for columns 0 and 7,
 * the outermost cells of an eight-column octet.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;

public class OctetBitInfoColumnViewModel
{
    public OctetBitInfoColumnViewModel(int columnIndex, string displayValue)
    {
        ColumnIndex = columnIndex;
        DisplayValue = displayValue;
        CompactVisibility = columnIndex == 0 || columnIndex == 7;
    }

    public int ColumnIndex { get; set; }

    public string DisplayValue { get; set; }

    public bool CompactVisibility { get; set; }
}
