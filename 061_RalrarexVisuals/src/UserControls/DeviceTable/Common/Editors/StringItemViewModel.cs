/*
 * Edits a device string in a text box, limited to the item's string length, and holds the edit in
 * _localValue until Apply. Trailing NUL characters from the device are stripped both when reading
 * and when comparing, so padded strings show and compare by their text alone.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class StringItemViewModel : ValueEditorViewModel
{
    private readonly int _maxLength;
    private readonly ISensorVariable<string?> _variable;
    private string? _localValue;

    public StringItemViewModel(ISensorVariable<string?> variable)
        : base(variable)
    {
        _variable = variable;
        // A length of zero or less means ParseAndValidateValueInternal applies no length limit.
        _maxLength = _variable.Item.GetStringLength();
        
        Initialize();
    }

    public override void Apply()
    {
        _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        var deviceValue = _variable.Value?.TrimEnd('\0');
        // An empty or null device value matches an empty or null local value.
        if (deviceValue.IsNullOrEmpty())
            return _localValue.IsNullOrEmpty();

        return _localValue!.Equals(deviceValue);
    }

    protected override string? GetDisplayedValue()
    {
        if (string.IsNullOrEmpty(_localValue))
            return string.Empty;

        return _localValue;
    }

    protected override string? ParseAndValidateValueInternal(string? value)
    {
        // Example: with a maximum of 8, "ABCDEFGHI" (9 characters) is rejected and the old value
        // is kept. Null text is accepted.
        if (value != null && _maxLength > 0 && value.Length > _maxLength)
            return $"Text is too long (max. {_maxLength} characters)!";

        _localValue = value;
        
        return null;
    }

    protected override void ReadFromVariableInternal()
    {
        // For example, "abc\0\0" from the device becomes "abc".
        _localValue = _variable.Value?.TrimEnd('\0');
    }
}
