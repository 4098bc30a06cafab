using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Read-only row for a float variable. Values matching a named single value show that
/// name; all others go through the display format handler.
/// </summary>
public class FloatReadonlyItemViewModel : ValueViewModel
{
    private readonly IDisplayFormatHandler<float?> _displayFormatHandler;
    private readonly ISensorVariable<float?> _variable;
    private float? _localValue;

    public FloatReadonlyItemViewModel(
        ISensorVariable<float?> variable,
        IDisplayFormatHandler<float?> displayFormatHandler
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
