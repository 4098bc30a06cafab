/*
 * Holds one cell of an octet's element-bit row: its grid column, the number to show, and whether
 * it is visible, which it is not when the element is a single bit.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;

public class ElementBitInfoColumnViewModel
{
    public ElementBitInfoColumnViewModel(int columnIndex, int displayValue, bool isSingleBit)
    {
        ColumnIndex = columnIndex;
        DisplayValue = displayValue;
        IsVisible = !isSingleBit;
    }

    public int ColumnIndex { get; set; }

    public int DisplayValue { get; set; }

    public bool IsVisible { get; set; }
}
