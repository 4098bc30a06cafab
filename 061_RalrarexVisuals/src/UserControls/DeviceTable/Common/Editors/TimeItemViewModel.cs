/*
 * Edits a device date and time as text, parsing and formatting it through the time display format
 * handler. The result is held in _localValue until Apply writes it to the variable. An edit is
 * accepted only when the handler returns a value, and whether the box is editable comes from the
 * data item.
 */
using System;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class TimeItemViewModel : ValueEditorViewModel
{
    private readonly ITimeDisplayFormatHandler _displayFormatHandler;
    private readonly IDataItem _item;
    private readonly ISensorVariable<DateTime?> _variable;
    private DateTime? _localValue;

    public TimeItemViewModel(ISensorVariable<DateTime?> variable, ITimeDisplayFormatHandler displayFormatHandler)
        : base(variable)
    {
        _variable = variable;
        _displayFormatHandler = displayFormatHandler;
        _item = _variable.Item;
        
        Initialize();
    }

    /// <summary>
    /// This mirrors the data item's IsWritable flag.
    /// </summary>
    public bool IsEditable => _item.IsWritable;
    
    public override void Apply()
    {
        _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        // This is nullable equality, so a null local value equals a null device value.
        return _localValue.Equals(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        // The handler also receives null, so it decides the text shown for an empty value.
        return _displayFormatHandler.FormatForDisplay(_localValue);
    }

    protected override void ReadFromVariableInternal()
    {
        _localValue = _variable.Value;
    }

    protected override string? ParseAndValidateValueInternal(string? value)
    {
        // While the item is Empty, any text is accepted and nothing is changed.
        if (State == ItemState.Empty)
            return null;

        if (ParseDisplayedValue(value, out var time))
        {
            _localValue = time;
            return null;
        }
        
        // A failed parse keeps the old value. In SyncWithDevice the message points to the device
        // value and the IODD range instead of to the input.
        return State != ItemState.SyncWithDevice 
            ? "Error converting value!" 
            : "Device value not within IODD specified range";
    }

    private bool ParseDisplayedValue(string? text, out DateTime? value)
    {
        // A null result from the handler means the text did not parse.
        value = _displayFormatHandler.ParseFromDisplay(text);
        return value.HasValue;
    }
}
