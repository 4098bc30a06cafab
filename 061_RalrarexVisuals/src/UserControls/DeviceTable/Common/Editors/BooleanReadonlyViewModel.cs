/*
 * Read-only view model that shows a nullable boolean sensor variable without editing it.
 * ReadFromVariableInternal copies the variable's value into _localValue, and the null check, the
 * device comparison and the displayed text are all computed from that copy rather than by reading
 * the variable again.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class BooleanReadonlyViewModel : ValueViewModel
{
    private readonly IDisplayFormatHandler<bool?> _displayFormatHandler;
    private readonly ISensorVariable<bool?> _variable;
    private bool? _localValue;

    public BooleanReadonlyViewModel(ISensorVariable<bool?> variable,
        IDisplayFormatHandler<bool?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;

        Initialize();
    }

    protected override bool IsLocalValueNull()
    {
        return !_localValue.HasValue;
    }

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue.Equals(_variable.Value);
    }

    /// <summary>
    /// A null copy is formatted by the handler as null. Otherwise a single value declared on the
    /// item that matches the boolean supplies its name, and only when none matches does the handler
    /// format the value itself.
    /// </summary>
    protected override string GetDisplayedValue()
    {
        if (!_localValue.HasValue)
        {
            return _displayFormatHandler.FormatForDisplay(null);
        }

        if (Variable.Item.GetSingleValues().TryFindMatchForValue(_localValue.Value, out var singleValue))
        {
            return singleValue.Name;
        }

        return _displayFormatHandler.FormatForDisplay(_localValue);
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }
}
