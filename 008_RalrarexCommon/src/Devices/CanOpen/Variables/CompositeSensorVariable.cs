/*
 * Groups the sensor variables of an array's or record's sub-objects into one variable whose value
 * is the list of elements. Reads and writes are passed to each element in turn. Update then
 * derives this variable's state from the elements and raises the state and value change events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// The variable of an array or record object: its value is the variables of its sub-objects
/// (from sub-index 1 on), which it reads and writes one after another.
/// </summary>
public class CompositeSensorVariable : ISensorVariable<IEnumerable<ISensorVariable>>
{
    private IEnumerable<ISensorVariable> _value;

    public CompositeSensorVariable(DataItemBase item, IEnumerable<ISensorVariable> elements)
    {
        Item = item;
        // ToList copies the sequence, so later changes to the passed sequence do not alter the
        // elements.
        _value = elements.ToList();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public event EventHandler<ValueChangedEventArgs> ValueChanged;
    public event EventHandler<VariableStateChangedEventArgs> StateChanged;

    public IVariableState State { get; private set; } = CommonVariableState.Create(VariableState.Unknown);
    public string Id => Item.Id;
    public bool IsDynamic => false;
    public DataItemBase Item { get; }
    /// <summary>
    /// The variable counts as writable or readable if any element is; with no elements, both are
    /// false.
    /// </summary>
    public bool IsWritable => _value.Any(v => v.IsWritable);
    public bool IsReadable => _value.Any(v => v.IsReadable);

    public IEnumerable<ISensorVariable> Value
    {
        get => _value;
        // Assigning null leaves an empty element list.
        set => _value = value?.ToList() ?? new List<ISensorVariable>();
    }

    public IEnumerable<ISensorVariable> GetDefaultValue() => _value;

    public bool ReadFromDevice()
    {
        // The non-short-circuit | with the read on its left makes every element read even after an
        // earlier element reported a change.
        var changed = _value.Aggregate(false, (any, variable) => variable.ReadFromDevice() | any);
        Update(changed);
        return changed;
    }

    public void WriteToDevice()
    {
        foreach (var variable in _value.Where(v => v.IsWritable))
        {
            variable.WriteToDevice();
        }

        // A write always reports a value change, even when no element was writable.
        Update(true);
    }

    /// <summary>
    /// The state of the first element in error, else of the first element.
    /// </summary>
    private void Update(bool valueChanged)
    {
        // With no elements, the current state stays. Only the state type is compared, so a new
        // state of the same type is not stored.
        var state = _value.Select(v => v.State).FirstOrDefault(s => s.Type == VariableState.Error) ?? _value.FirstOrDefault()?.State ?? State;
        if (state.Type != State.Type)
        {
            State = state;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(State)));
            StateChanged?.Invoke(this, new VariableStateChangedEventArgs(state));
        }

        if (valueChanged)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            ValueChanged?.Invoke(this, new ValueChangedEventArgs());
        }
    }
}
