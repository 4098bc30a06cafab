/*
 * Shows a device byte array read-only, either as hex bytes or, for a detailed device status
 * variable, as that status's name. It compares nulls and byte sequences the same way as the
 * editable octet view, but it has no parsing and no Apply.
 */
using System;
using Ralrarex.Common.Import.DataItem;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class OctetStringReadonlyItemViewModel : ValueViewModel
{
    private readonly ISensorVariable<byte[]> _variable;
    private byte[]? _localValue;

    public OctetStringReadonlyItemViewModel(ISensorVariable<byte[]> variable)
        : base(variable, null)
    {
        _variable = variable;

        var byteLength = _variable.Item.GetStringLength();
        // The buffer is zero-filled at the item's string length until the first read replaces it.
        _localValue = byteLength > 0 ? new byte[byteLength] : Array.Empty<byte>();
        
        Initialize();
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        if (_localValue == null && _variable.Value == null)
            return true;

        if (_localValue == null)
            return false;
        
        if (_variable.Value == null)
            return false;
        
        return _localValue.SequenceEqual(_variable.Value);
    }

    protected override string? GetDisplayedValue()
    {
        if (_localValue == null)
            return string.Empty;

        if (_localValue.Length == 0)
            return string.Empty;

        // The status-name check comes first, so those variables never show raw hex. All others
        // show bytes such as "0A FF".
        return _variable.IsDetailedDeviceStatus() ? _variable.GetDetailedDeviceStatusName() : string.Join(" ", _localValue.Select(b => $"{b:X2}"));
    }

    protected override void ReadFromVariableInternal()
    {
        // The variable's own array is kept without copying, because this view never writes into
        // it.
        _localValue = _variable.Value;
    }
}
