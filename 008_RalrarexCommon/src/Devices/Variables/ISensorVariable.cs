/*
 * Observable device variable with identity, access flags, state and sync with the device; its
 * typed form adds the value and its default.
 */
using System.ComponentModel;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.Variables;

public interface ISensorVariable : INotifyPropertyChanged
{
    IVariableState State { get; }
    string Id { get; }
    bool IsDynamic { get; }
    DataItemBase Item { get; }
    bool ReadFromDevice();
    void WriteToDevice();
    bool IsWritable { get; }
    bool IsReadable { get; }
    event EventHandler<ValueChangedEventArgs> ValueChanged;
    event EventHandler<VariableStateChangedEventArgs> StateChanged;
}

public interface ISensorVariable<T> : ISensorVariable
{
    T Value { get; set; }
    T GetDefaultValue();
}
