/*
 * Wraps an ISensorVariable<T> and forwards every value, property, event subscription and device
 * call to it unchanged. Only WriteToDevice adds behaviour: after the inner write returns, it sets
 * HasUnhandledWriteError from the state that write left on the inner variable.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices.VariableDecorators
{
    /// <summary>
    /// Passes everything to the decorated variable and remembers a failed write until a later
    /// write succeeds, so a batch write takes the variable up again.
    /// </summary>
    public class FlexSensorVariableDecorator<T> : ISensorVariable<T>, ITrackUnhandledWriteError
    {
        private readonly ISensorVariable<T> _sensorVariable;

        public FlexSensorVariableDecorator(ISensorVariable<T> sensorVariable)
        {
            _sensorVariable = sensorVariable;
        }

        /// <summary>
        /// Starts false, and only WriteToDevice changes it; reads and value assignments leave it as
        /// it is.
        /// </summary>
        public bool HasUnhandledWriteError { get; private set; }

        public T Value
        {
            get => _sensorVariable.Value;
            set => _sensorVariable.Value = value;
        }

        public T GetDefaultValue()
        {
            return _sensorVariable.GetDefaultValue();
        }

        public IVariableState State => _sensorVariable.State;
        public string Id => _sensorVariable.Id;
        public bool IsDynamic => _sensorVariable.IsDynamic;
        public DataItemBase Item => _sensorVariable.Item;
        public bool IsWritable => _sensorVariable.IsWritable;
        public bool IsReadable => _sensorVariable.IsReadable;

        /// <summary>
        /// Handlers attach to the inner variable itself, so they can be removed through either the
        /// decorator or the inner variable.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => _sensorVariable.PropertyChanged += value;
            remove => _sensorVariable.PropertyChanged -= value;
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add => _sensorVariable.ValueChanged += value;
            remove => _sensorVariable.ValueChanged -= value;
        }

        public event EventHandler<VariableStateChangedEventArgs> StateChanged
        {
            add => _sensorVariable.StateChanged += value;
            remove => _sensorVariable.StateChanged -= value;
        }

        public bool ReadFromDevice()
        {
            return _sensorVariable.ReadFromDevice();
        }

        public void WriteToDevice()
        {
            _sensorVariable.WriteToDevice();
            // The state is checked only after the write returns; if the inner write throws, the
            // flag keeps its previous value.
            HasUnhandledWriteError = _sensorVariable.State is IVariableErrorState;
        }
    }
}
