/*
 * Edits a nullable numeric device value through a combo box whose entries come from the base class
 * maps _itemsByIndex and _indicesByItem. The user's choice is held in _localValue until Apply
 * writes it to the variable. Text that is typed or picked is parsed by the display format handler,
 * checked against the data item's range, and mapped back to a selected index. A value that falls
 * inside a ValueRange entry can still be edited as a number. The overrides here supply the
 * reading, parsing, comparing and display steps for the number type, and the base class drives
 * them.
 */
using System.Linq;
using System.Numerics;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public abstract partial class NumericComboBoxViewModel<T> : ComboBoxViewModel where T : struct, INumber<T>
{
    private readonly IDisplayFormatHandler<T?> _displayFormatHandler;
    private readonly ISensorVariable<T?> _variable;
    private T? _localValue;

    protected NumericComboBoxViewModel(ISensorVariable<T?> variable, IDisplayFormatHandler<T?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;

        // Both fields are assigned before Initialize, so they are already set if it reaches the
        // overrides below that read them.
        Initialize();
    }
    
    public override void Apply()
    {
        _variable.Value = _localValue;
    }

    public override object? GetCurrentValue() => _localValue;

    protected override void UpdateSelectedIndexFromLocalValue()
    {
        // With no local value nothing is selected. Index -1 means no selection here, and it is
        // also used below when no entry matches the value.
        if (!_localValue.HasValue)
        {
            SelectedIndex = -1;
            return;
        }

        SelectedIndex = _itemsByIndex.Values.TryFindMatchForValue(_localValue.Value, out var item)
            ? _indicesByItem[item]
            : -1;
    }

    protected override bool TryFindValueRangeItemForDisplayValue(string? value, out ValueRange? valueRange)
    {
        // Text that the format handler cannot parse never matches a range.
        if (!ParseDisplayedValue(value, out var parsed))
        {
            valueRange = null;
            return false;
        }

        // The first ValueRange entry containing the parsed number wins, so overlapping ranges
        // resolve by their order in _itemsByIndex.
        valueRange = _itemsByIndex.Values.OfType<ValueRange>().FirstOrDefault(x => x.IsMatch(parsed));
        return valueRange != null;
    }

    protected override string? OverrideDisplayedValueForValueRange(string? newDisplayedValue)
    {
        // When SelectedIndex is -1 or unknown, item stays null and the text passes through
        // unchanged below.
        _itemsByIndex.TryGetValue(SelectedIndex, out IAbstractValue? item);

        if (item is not ValueRange valueRange)
            return newDisplayedValue;

        // Text equal to the range's own name means the range entry was picked. The box then shows
        // the current value if it lies inside that range, and the range's minimum otherwise. Any
        // other text is reformatted if it parses as a number.
        return ValueIsValueRangeName(newDisplayedValue, valueRange)
            ? GetCurrentValueIfInValueRangeOrDefaultIfNot(valueRange)
            : ApplyDisplayFormatIfNumericValue(newDisplayedValue);
    }

    protected override string? TrySetLocalValue(string? value, StringType stringType = StringType.DisplayString)
    {
        T? val;
        // Display strings go through the format handler and value strings through
        // ParseValueString. Any other StringType leaves val null and reports a conversion error.
        if (stringType == StringType.DisplayString)
        {
            val = ParseDisplayedValue(value, out var parsed) ? parsed : null;
        }
        else
        {
            val = stringType == StringType.ValueString && ParseValueString(value, out var parsed2) ? parsed2 : null;
        }

        if (!val.HasValue)
            return "Cannot convert value!";

        // Without a range any parsed value is stored. Only the ranged path below refreshes
        // SelectedIndex.
        if (_dataItem.Range == null)
        {
            _localValue = val;
            return null;
        }

        // A rejected value leaves the previous _localValue in place.
        if (!_dataItem.Range.IsValid(val))
            return "Value out of range";

        _localValue = val;
        UpdateSelectedIndexFromLocalValue();
        return null;
    }

    protected override bool LocalValueEqualsDeviceValue()
    {
        // This is nullable equality, so two nulls count as equal and an empty local value matches
        // an empty device value.
        return _localValue.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        if (!_localValue.HasValue)
            return string.Empty;

        // A matching single-value entry shows its own display text. A value inside a range is
        // formatted only when the box is editable. Anything else falls back to the number's plain
        // ToString.
        if (_itemsByIndex.Values.OfType<ISingleValue>()
            .TryFindMatchForValue(_localValue.Value, out var singleValue))
        {
            return singleValue.GetDisplayText(DisplayFormatHandler);
        }

        if (IsEditable && _itemsByIndex.Values.OfType<ValueRange>()
                .TryFindMatchForValue(_localValue.Value, out _))
        {
            return _displayFormatHandler.FormatForDisplay(_localValue, 15);
        }

        return _localValue.ToString();
    }

    protected override void SetLocalValue(ISingleValue singleValue)
    {
        // The conditional has type T, so a failed conversion stores zero rather than null.
        _localValue = ObjectExtensions.TryConvert<T>(singleValue.Value, out var t)
            ? t
            : default;
    }

    protected override bool IsLocalValueNull()
    {
        return !_localValue.HasValue;
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }

    private string? GetCurrentValueIfInValueRangeOrDefaultIfNot(ValueRange valueRange)
    {
        // Example: for a range 10..20, a local value of 15 shows 15 formatted, while 25 or null
        // shows the range's minimum, 10.
        return _localValue != null && valueRange.IsMatch(_localValue.Value)
            ? _displayFormatHandler.FormatForDisplay(_localValue)
            : valueRange.GetMinimum(_displayFormatHandler);
    }

    private bool ValueIsValueRangeName(string? value, ValueRange valueRange)
    {
        return valueRange.GetNameDisplayText(_displayFormatHandler) == value;
    }

    private string? ApplyDisplayFormatIfNumericValue(string? value)
    {
        return ParseDisplayedValue(value, out var parsed)
            ? _displayFormatHandler.FormatForDisplay(parsed, 15)
            : value;
    }

    private bool ParseDisplayedValue(string? text, out T value)
    {
        // The handler returns a nullable, and null means the text did not parse; value is then
        // left at zero.
        if (_displayFormatHandler.ParseFromDisplay(text) is {} parsed)
        {
            value = parsed;
            return true;
        }

        value = default;
        return false;
    }
}
