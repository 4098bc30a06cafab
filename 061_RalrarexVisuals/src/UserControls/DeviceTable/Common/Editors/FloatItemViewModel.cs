using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Free-entry editor for floats, checked against the item's range if it has one.
/// </summary>
public class FloatItemViewModel : ValueEditorViewModel
{
    private readonly IDisplayFormatHandler<float?> _displayFormatHandler;
    private readonly ISensorVariable<float?> _variable;
    private float? _localValue;

    public FloatItemViewModel(ISensorVariable<float?> variable, IDisplayFormatHandler<float?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;
        
        Initialize();
    }

    public override void Apply()
    {
        _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        // A null value is shown as empty text instead of going through the format handler.
        if (IsLocalValueNull())
            return string.Empty;

        return _displayFormatHandler.FormatForDisplay(_localValue);
    }

    protected override string? ParseAndValidateValueInternal(string? value)
    {
        // In the Empty state, input is ignored and the local value is left unchanged.
        if (State == ItemState.Empty)
            return null;

        // The value is parsed first and then checked against the range. Either failure keeps the
        // previous local value.
        if (ParseDisplayedValue(value, out var floatValue))
        {
            if (!IsValueInRange(_variable.Item.Range, floatValue))
            {
                // A value read in sync with the device gets the device-range message instead of
                // the user message.
                return State != ItemState.SyncWithDevice 
                    ? "Value out of range!"
                    : "Device value not within IODD specified range";
            }

            _localValue = floatValue;
            return null;
        }
        
        return "Error converting value!";
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }

    /// <summary>
    /// An item without a range accepts every value.
    /// </summary>
    private bool IsValueInRange(IRange? range, float value)
    {
        if (range == null)
            return true;

        return range.IsValid(value);
    }

    /// <summary>
    /// A null result from the handler counts as a failed parse, and value is then 0.
    /// </summary>
    private bool ParseDisplayedValue(string? text, out float value)
    {
        if (_displayFormatHandler.ParseFromDisplay(text) is { } parsed)
        {
            value = parsed;
            return true;
        }

        value = default;
        return false;
    }
}
