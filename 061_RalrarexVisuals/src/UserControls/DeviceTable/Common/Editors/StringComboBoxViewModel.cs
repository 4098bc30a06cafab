/*
 * Edits a device string through a combo box whose single-value entries list allowed strings along
 * with their display names. Any typed text is stored unchecked in _localValue and written to the
 * variable by Apply. The selected index and the displayed name come from matching that text
 * against the entries. Value ranges do not apply to strings, so the range hooks pass the text
 * through or report no match.
 */
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class StringComboBoxViewModel : ComboBoxViewModel
{
    private readonly ISensorVariable<string?> _variable;
    private string? _localValue;

    public StringComboBoxViewModel(ISensorVariable<string?> variable)
        : base(variable)
    {
        _variable = variable;
        
        Initialize();
    }
    
    public override void Apply()
    {
        _variable.Value = _localValue;
    }
    
    public override object? GetCurrentValue() => _localValue;

    /// <summary>
    /// An empty string counts as null, so "" is treated as no value.
    /// </summary>
    protected override bool IsLocalValueNull() => string.IsNullOrEmpty(_localValue);

    protected override bool LocalValueEqualsDeviceValue()
    {
        // A null device value is never equal, not even to a null local value.
        if (_variable.Value == null)
            return false;

        return _localValue!.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        if (_localValue == null)
            return string.Empty;

        // A matching entry shows its name instead of the raw string, and unmatched text is shown
        // as typed.
        if (_itemsByIndex.Values.OfType<ISingleValue>().TryFindMatchForValue(_localValue, out var singleValue))
        {
            return singleValue!.Name;
        }
        
        return _localValue;
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }

    protected override void UpdateSelectedIndexFromLocalValue()
    {
        // Index -1 clears the selection when no entry matches the local value.
        SelectedIndex = TryFindItemForValue(_localValue, out var item)
            ? _indicesByItem[item!]
            : -1;
    }

    protected override string? TrySetLocalValue(string? value, StringType stringType = StringType.DisplayString)
    {
        // Any text is accepted for either StringType, with no check and no error.
        _localValue = value;
        return null;
    }

    /// <summary>
    /// An entry whose value is not a string leaves _localValue null.
    /// </summary>
    protected override void SetLocalValue(ISingleValue singleValue) => _localValue = singleValue.Value as string;

    protected override string? OverrideDisplayedValueForValueRange(string? value)
    {
        return value;
    }

    protected override bool TryFindValueRangeItemForDisplayValue(string? value, out ValueRange? valueRange)
    {
        valueRange = null;
        return false;
    }

    protected override bool TryFindItemForValue(string? value, out IAbstractValue? abstractValue)
    {
        abstractValue = null;
        
        // The match is made against _localValue, not against the value argument.
        if (!_itemsByIndex.Values.OfType<ISingleValue>().TryFindMatchForValue(_localValue, out var singleValue))
        {
            return false;
        }

        abstractValue = singleValue;
        return true;
    }
}
