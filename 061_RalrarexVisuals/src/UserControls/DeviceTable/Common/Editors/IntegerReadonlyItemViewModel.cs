using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Read-only row for a signed integer variable. Values matching a named single value show that
/// name; all others go through the display format handler.
/// </summary>
public class IntegerReadonlyItemViewModel : ValueViewModel
{
    private readonly IDisplayFormatHandler<long?> _displayFormatHandler;
    private readonly ISensorVariable<long?> _variable;
    private long? _localValue;

    public IntegerReadonlyItemViewModel(
        ISensorVariable<long?> variable,
        IDisplayFormatHandler<long?> displayFormatHandler
    )
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;
        // This must run after both fields are set. It formats the value through _variable and
        // _displayFormatHandler, and the base constructor runs before they are assigned.
        Initialize();
    }

    protected override bool IsLocalValueNull()
    {
        return _localValue is null;
    }

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue == _variable.Value;
    }

    protected override string GetDisplayedValue()
    {
        if (_localValue == null)
        {
            return string.Empty;
        }

        // Named single values take precedence over the chosen display format.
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
