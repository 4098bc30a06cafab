/*
 * Shows one bit of a process variable's current value as "1" or "0" in an octet's value row. The
 * column keeps the element bit it stands for and re-reads the variable on each
 * UpdateDisplayedValue call. A column built without a variable is an empty placeholder.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.Utils;
using Caliburn.Micro;
using System.Collections;
using System.Linq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;

public class SubIndexValueColumnViewModel : PropertyChangedBase
{
    private readonly int _elementBit;
    private string _displayValue;

    public SubIndexValueColumnViewModel(int columnIndex, int elementBit, ISensorVariable displayVariable)
    {
        _elementBit = elementBit;
        DisplayVariable = displayVariable;
        if (displayVariable is null)
            DisplayValue = string.Empty;
        ColumnIndex = columnIndex;
        UpdateDisplayedValue();
    }

    public int ColumnIndex { get; }

    public string DisplayValue
    {
        get => _displayValue;
        set => Set(ref _displayValue, value);
    }

    public ISensorVariable DisplayVariable { get; }

    public void UpdateDisplayedValue()
    {
        // GetValue gives null for a null DisplayVariable, so placeholder columns, which reach this
        // from the constructor, keep their empty text.
        var value = DisplayVariable.GetValue();
        var displayValue = " ";
        // With no value the method returns before assigning, so DisplayValue keeps whatever it
        // held.
        if (value is null)
            return;
        // Bytes are reversed before building the BitArray, which numbers bits from the lowest bit
        // of its first byte. So bit n counts from the lowest bit of the converter's last byte.
        // E.g. bytes [0x01, 0x80] set bits 7 and 8.
        var bitArray =
            new BitArray(IoLinkVariableDataConverter.ToBytes(DisplayVariable.GetValue(), DisplayVariable.Item)
                .Reverse()
                .ToArray());
        displayValue = bitArray[_elementBit] ? "1" : "0";
        // Boolean variables use the value itself, overriding the bit read above.
        if (DisplayVariable is IBooleanSensorVariable)
        {
            displayValue = (bool)value ? "1" : "0";
        }

        DisplayValue = displayValue;
    }
}
