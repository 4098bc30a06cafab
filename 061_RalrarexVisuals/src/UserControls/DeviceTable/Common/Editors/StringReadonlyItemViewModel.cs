/*
 * Shows a device string read-only, replacing it with the name of a matching single-value entry
 * when one exists. It holds the device value from the last ReadFromVariableInternal and compares
 * that with the current device value.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class StringReadonlyItemViewModel : ValueViewModel
{
    private readonly ISensorVariable<string?> _variable;
    private string? _localValue;

    public StringReadonlyItemViewModel(ISensorVariable<string?> variable)
        : base(variable)
    {
        _variable = variable;

        Initialize();
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue!.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        if (string.IsNullOrEmpty(_localValue))
            return "";

        // A value that matches an entry in _singleValues shows that entry's name; any other value
        // is shown as read.
        if (_singleValues.TryFindMatchForValue(_localValue, out var singleValue))
            return singleValue!.Name;
        
        return _localValue;
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }
}
