/*
 * Edits a fixed-size byte array as space-separated two-digit hex text. A working array in
 * _localValue is filled from the device, rewritten in place by each accepted edit, and handed to
 * the variable by Apply. The display and comparison methods read that same array.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class OctetStringItemViewModel : ValueEditorViewModel
{
    private readonly ISensorVariable<byte[]> _variable;
    private byte[]? _localValue;

    public OctetStringItemViewModel(ISensorVariable<byte[]> variable)
        : base(variable, null)
    {
        _variable = variable;

        var byteLength = _variable.Item.GetStringLength();
        // The array starts zero-filled at the item's string length, or empty when that length is
        // zero or less.
        _localValue = byteLength > 0 ? new byte[byteLength] : Array.Empty<byte>();
        
        Initialize();
    }
    
    public override void Apply()
    {
        _variable.Value = _localValue;
    }

    protected override bool IsLocalValueNull() => _localValue == null;

    protected override bool LocalValueEqualsDeviceValue()
    {
        // Two nulls are equal and one null against a value is not. Otherwise the arrays are
        // compared byte by byte.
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

        // Each byte becomes two uppercase hex digits; for example {0x0A, 0xFF} gives "0A FF".
        return string.Join(" ", _localValue.Select(b => $"{b:X2}"));
    }

    protected override string? ParseAndValidateValueInternal(string? value)
    {
        // A run of spaces acts as one separator, so "1A  2B" yields two tokens.
        var splitHexValues = value!.Split(new []{' '}, StringSplitOptions.RemoveEmptyEntries);
        var values = new List<byte>();
        var invalidValues = new List<string>();
        foreach (var hexValue in splitHexValues)
        {
            // Each token must fit one byte as hex. "FF" parses to 255, while "G1" or "100" (256)
            // go to invalidValues, and any invalid token rejects the whole input.
            if (byte.TryParse(hexValue, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var parsedValue))
            {
                values.Add(parsedValue);
            }
            else
            {
                invalidValues.Add(hexValue);
            }
        }

        if (invalidValues.Count > 0)
            return "Error parsing hex values: " + string.Join(separator: ";", invalidValues);
        
        if (_localValue == null)
        {
            // After a null device value the buffer is sized from the bit length; for example 32
            // bits gives 4 bytes.
            _localValue = new byte[_variable.Item.BitLength / 8];
        }

        if (values.Count > _localValue.Length)
        {
            // When State is SyncWithDevice, too many bytes are reported as a device value outside
            // the IODD range rather than as a user limit.
            return State != ItemState.SyncWithDevice
                ? $"Maximal {_localValue.Length} bytes allowed." 
                : "Device value not within IODD specified range";
        }

        // Shorter input is zero-padded: with 4 bytes, "1A 2B" stores {0x1A, 0x2B, 0x00, 0x00}.
        for (var i = 0; i < _localValue.Length; i++)
        {
            if (values.Count > i)
            {
                _localValue[i] = values[i];
            }
            else
            {
                _localValue[i] = 0;
            }
        }
        return null;
    }

    protected override void ReadFromVariableInternal()
    {
        // ToArray copies the device array, so the in-place edits above do not touch the variable's
        // array before Apply.
        _localValue = _variable.Value?.ToArray();
    }
}
