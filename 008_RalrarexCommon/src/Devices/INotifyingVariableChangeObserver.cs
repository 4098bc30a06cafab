using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Change observer that reports writes, and separately writes that modify other variables.
    /// </summary>
    public interface INotifyingVariableChangeObserver : IoLink.IVariableChangeObserver
    {
        event EventHandler<VariableChangedEventArgs> WriteEvent;
        event EventHandler<VariableChangedEventArgs> ModifyingWriteEvent;

        /// <summary>
        /// While set, writes that modify other variables raise no ModifyingWriteEvent.
        /// </summary>
        bool SuppressModifyingWriteEvent { get; set; }
    }
}
