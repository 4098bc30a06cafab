/*
 * Each class keeps a local nullable copy of the variable's number. ReadFromVariableInternal fills
 * the copy from the variable, and the overrides compare the copy with the variable and format it
 * through the handler. The editable class also parses typed text into the copy after a range
 * check, and Apply hands the copy back to the variable.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Free-entry editor for a number of type T, checked against the item's range if it has one.
/// </summary>
public abstract class NumericItemViewModel<T> : ValueEditorViewModel where T : struct
{
    private readonly IDisplayFormatHandler<T?> _displayFormatHandler;
    private readonly ISensorVariable<T?> _variable;
    private T? _localValue;

    protected NumericItemViewModel(ISensorVariable<T?> variable, IDisplayFormatHandler<T?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;

        // Both fields are assigned before this call, so anything it reaches on this object finds
        // them set.
        Initialize();
    }

    public override void Apply()
    {
        // Only the variable's value changes here; nothing is sent to the device by this method.
        _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        // Nullable Equals treats two nulls as equal, so an empty copy next to an empty variable
        // counts as in sync.
        return _localValue.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        if (IsLocalValueNull())
            return string.Empty;

        return _displayFormatHandler.FormatForDisplay(_localValue);
    }

    protected override string? ParseAndValidateValueInternal(string? value)
    {
        // An empty row accepts any text without parsing it and leaves the local copy as it was.
        if (State == ItemState.Empty)
            return null;

        if (_displayFormatHandler.ParseFromDisplay(value) is { } parsed)
        {
            // With a range of 0 to 100, typing 150 returns an error and the copy keeps its old
            // value. No range means any parsed number is taken.
            if (_variable.Item.Range != null && !_variable.Item.Range.IsValid(parsed))
            {
                // SyncWithDevice means the text came from the device's own value, so the message
                // blames the device instead of the user.
                return State != ItemState.SyncWithDevice
                    ? "Value out of range!"
                    : "Device value not within IODD specified range";
            }

            _localValue = parsed;
            return null;
        }

        // A null parse result, from text the handler cannot read, also leaves the copy unchanged.
        return "Error converting value!";
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }
}

/// <summary>
/// Read-only row for a number of type T. Values matching a named single value show that name; all
/// others go through the display format handler.
/// </summary>
public abstract class NumericReadonlyItemViewModel<T> : ValueViewModel where T : struct
{
    private readonly IDisplayFormatHandler<T?> _displayFormatHandler;
    private readonly ISensorVariable<T?> _variable;
    private T? _localValue;

    protected NumericReadonlyItemViewModel(ISensorVariable<T?> variable, IDisplayFormatHandler<T?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;
        // This must run after both fields are set, as it formats the value through them.
        Initialize();
    }

    protected override bool IsLocalValueNull() => _localValue is null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue.Equals(_variable.Value);
    }

    protected override string GetDisplayedValue()
    {
        if (_localValue == null)
        {
            return string.Empty;
        }

        // A named single value wins over formatting. If 0 is named "Off", the row shows "Off"
        // rather than the formatted number.
        if (_singleValues.TryFindMatchForValue(_localValue.Value, out var result))
        {
            return result.Name;
        }

        return _displayFormatHandler.FormatForDisplay(_localValue);
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }
}
