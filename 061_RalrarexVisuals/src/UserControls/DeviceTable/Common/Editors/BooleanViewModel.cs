/*
 * Editable view model for a nullable boolean sensor variable that keeps a local value separate
 * from the device. Text typed by the user is parsed into _localValue, ReadFromVariableInternal
 * overwrites _localValue with the device value, and nothing reaches the device until Apply writes
 * _localValue back. Display text follows the same order as the read-only variant: null, then a
 * matching single-value name, then handler formatting.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class BooleanViewModel : ValueEditorViewModel
{
    private readonly IDisplayFormatHandler<bool?> _displayFormatHandler;
    private readonly ISensorVariable<bool?> _variable;
    private bool? _localValue;

    public BooleanViewModel(ISensorVariable<bool?> variable, IDisplayFormatHandler<bool?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
        this._variable = variable;
        _displayFormatHandler = displayFormatHandler;
        Initialize();
    }
    
    public bool? Value
    {
        get { return _localValue; }
        // The setter never assigns _localValue. It only writes formatted text to DisplayedValue,
        // and _localValue changes only when a parse succeeds or the variable is read again.
        set { DisplayedValue = _displayFormatHandler.FormatForDisplay(value); }
    }
    public override void Apply()
    {
         // Sends whatever _localValue holds, including null, so call this only after a successful
         // parse or read.
         _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull()
    {
        return !_localValue.HasValue;
    }

    protected override bool LocalValueEqualsDeviceValue()
    {
        return _localValue.Equals(_variable.Value);
    }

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

    /// <summary>
    /// Returns null on success and an error text otherwise. The error wording depends on State:
    /// while synchronised with the device, a failure is reported as a device value outside the
    /// allowed range, and in any other state as a missing boolean.
    /// </summary>
    protected override string ParseAndValidateValueInternal(string value)
    {
        var parsedValue = _displayFormatHandler.ParseFromDisplay(value);

        if (parsedValue.HasValue)
        {
            _localValue = parsedValue;
            return null;
        }

        if (State != ItemState.SyncWithDevice)
        {
            return $"Boolean value expected.";
        }

        return "Device value not within IODD specified range";
    }
    
    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }

    protected override void PostUpdateFromDevice()
    {
        // Value reads _localValue directly, so bindings must be told after a device read replaces
        // it.
        NotifyOfPropertyChange(nameof(Value));
    }
}
