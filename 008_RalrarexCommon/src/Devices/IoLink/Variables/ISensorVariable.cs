/*
 * Sensor-variable contracts. The non-generic interface exposes an id, a data item, a state,
 * readable and writable flags, and the device read and write calls. ReadFromDevice returns a bool
 * and WriteToDevice returns nothing. The generic interface adds a typed Value and its default. A
 * state reports its VariableState kind, and the error state also carries the exception and its
 * text.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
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
    }


    public interface ISensorVariable<T> : ISensorVariable
    {
        T Value { get; set; }

        T GetDefaultValue();
    }

    public interface IVariableErrorState : IVariableState
    {
        Exception Error { get; }

        string ErrorText { get; }
    }

    public interface IVariableState
    {

        VariableState Type { get; }
    }


}
