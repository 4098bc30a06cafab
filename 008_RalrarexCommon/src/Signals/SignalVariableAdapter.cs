/*
 * Wraps signals as sensor variables. The static factory maps the item's data type to a nullable
 * value type and builds a closed SignalVariableAdapter through reflection. The adapter subscribes
 * to the reading signal through a generic observer, converts each sample to T and copies it into
 * Value. WriteToDevice converts Value to the writing signal's type and calls that signal's Write
 * through reflection. Without a reading signal IsReadable is false, and without a writing signal
 * IsWritable is false.
 */
using System;
using System.Globalization;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Shows a process data signal as a sensor variable of its data item, so a table lists it
    /// beside the parameters: the variable holds the signal's last sample (converted to the value
    /// type of the item's data type), and a writable signal takes the value written to the device.
    /// </summary>
    public static class SignalVariableAdapterEx
    {
        /// <summary>
        /// A read-only variable that follows the signal.
        /// </summary>
        public static ISensorVariable CreateVariableAdapter(this ISignal signal, IDataItem dataItem)
        {
            // No writing signal is passed, so the variable's IsWritable is false.
            return Create(signal, null, dataItem);
        }

        /// <summary>
        /// A variable that writes to the signal and reads its actual value from the other signal.
        /// </summary>
        public static ISensorVariable CreateWritableVariableAdapter(this IWritableSignal signal, IDataItem dataItem, ISignal actualValueSignal)
        {
            // The actual-value signal is the reading side; if it is null, IsReadable is false.
            return Create(actualValueSignal, signal, dataItem);
        }

        private static ISensorVariable Create(ISignal source, IWritableSignal target, IDataItem dataItem)
        {
            // Example: DataType.Integer gives SignalVariableAdapter<long?>. Any data type not
            // listed falls back to object.
            var valueType = dataItem.DataType switch
            {
                DataType.Boolean => typeof(bool?),
                DataType.Integer => typeof(long?),
                DataType.UInteger => typeof(ulong?),
                DataType.Float => typeof(float?),
                DataType.Double => typeof(double?),
                DataType.String => typeof(string),
                DataType.OctetString => typeof(byte[]),
                _ => typeof(object)
            };
            var adapterType = typeof(SignalVariableAdapter<>).MakeGenericType(valueType);
            // The arguments must match the constructor's (ISignal, IWritableSignal, IDataItem)
            // order.
            return (ISensorVariable)Activator.CreateInstance(adapterType, source, target, dataItem);
        }
    }

    public class SignalVariableAdapter<T> : ModelPropertyChangedBase, ISensorVariable<T>, IDisposable
    {
        private readonly IWritableSignal _target;
        private readonly IDisposable _subscription;
        private IVariableState _state = CommonVariableState.Create(VariableState.Unknown);
        private T _value;
        private T _lastSample;
        private bool _hasSample;

        public SignalVariableAdapter(ISignal source, IWritableSignal target, IDataItem dataItem)
        {
            _target = target;
            // This throws InvalidCastException unless the item derives from DataItemBase.
            Item = (DataItemBase)dataItem;
            _subscription = source == null ? null : Subscribe(source);
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        public event EventHandler<VariableStateChangedEventArgs> StateChanged;

        public string Id => Item.Id;
        public bool IsDynamic => true;
        public DataItemBase Item { get; }
        public bool IsWritable => _target != null;
        public bool IsReadable => _subscription != null;

        public IVariableState State
        {
            get => _state;
            private set
            {
                // Only a change of state type is stored and announced. A new state of the same
                // type is dropped, even if its details differ.
                if (_state.Type != value.Type)
                {
                    _state = value;
                    NotifyOfPropertyChange(nameof(State));
                    StateChanged?.Invoke(this, new VariableStateChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Setting a value keeps it locally until WriteToDevice.
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                // The state and the events are raised even when the new value equals the old one.
                _value = value;
                State = CommonVariableState.Create(VariableState.LocallyChanged);
                NotifyOfPropertyChange(nameof(Value));
                ValueChanged?.Invoke(this, new ValueChangedEventArgs());
            }
        }

        public T GetDefaultValue()
        {
            // For the nullable value types, string, byte[] and object that the factory uses, this
            // is null.
            return default;
        }

        /// <summary>
        /// Process data comes with every cycle, not on request: this takes the last sample; false
        /// when none came yet.
        /// </summary>
        public bool ReadFromDevice()
        {
            // There is nothing to copy until the first sample has arrived.
            if (!_hasSample)
            {
                return false;
            }

            // object.Equals compares boxed values. For byte[] it compares references, so each new
            // array counts as a change.
            var changed = !Equals(_value, _lastSample);
            // Any local value that has not been written yet is replaced here. OnSample calls this
            // on every sample.
            _value = _lastSample;
            State = CommonVariableState.Create(VariableState.SyncWithDevice);
            if (changed)
            {
                NotifyOfPropertyChange(nameof(Value));
                ValueChanged?.Invoke(this, new ValueChangedEventArgs());
            }

            return changed;
        }

        public void WriteToDevice()
        {
            if (_target == null)
            {
                return;
            }

            try
            {
                // The target is only known as IWritableSignal, so Write is looked up on
                // IWritableSignal<> closed on its signal type.
                var write = typeof(IWritableSignal<>).MakeGenericType(_target.SignalType).GetMethod(nameof(IWritableSignal<int>.Write));
                // Example: a long? value 5 becomes uint 5 for a uint signal. A negative value, or
                // a null value, fails to convert and lands in the catch.
                write!.Invoke(_target, new[] { Convert.ChangeType(_value, _target.SignalType, CultureInfo.InvariantCulture) });
                State = CommonVariableState.Create(VariableState.SyncWithDevice);
            }
            catch (Exception ex)
            {
                // Reflection wraps an exception thrown by Write in TargetInvocationException, so
                // the inner exception is reported. A conversion error has no inner exception and
                // is reported itself.
                State = ErrorVariableState.Create(ex.InnerException ?? ex, VariableAction.Write, Id);
            }
        }

        public void Dispose()
        {
            _subscription?.Dispose();
        }

        private IDisposable Subscribe(ISignal source)
        {
            // SubscribeTo is closed on the source's signal type. Invoke fails unless the source
            // implements ISignal of that same type.
            var subscribe = typeof(SignalVariableAdapter<T>).GetMethod(nameof(SubscribeTo), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
                .MakeGenericMethod(source.SignalType);
            return (IDisposable)subscribe.Invoke(this, new object[] { source });
        }

        private IDisposable SubscribeTo<TSignal>(ISignal<TSignal> source)
        {
            return source.Subscribe(new Observer<TSignal>(this));
        }

        private void OnSample(object value)
        {
            // Convert.ChangeType cannot target a Nullable type, so the underlying type is used,
            // and the boxed result then unboxes into T. Example: a uint sample 7 with T long?
            // becomes 7L.
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            _lastSample = value is T typed ? typed : (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            _hasSample = true;
            ReadFromDevice();
        }

        private class Observer<TSignal> : IObserver<Sample<TSignal>>
        {
            private readonly SignalVariableAdapter<T> _adapter;

            public Observer(SignalVariableAdapter<T> adapter)
            {
                _adapter = adapter;
            }

            public void OnNext(Sample<TSignal> sample) => _adapter.OnSample(sample.Value);

            /// <summary>
            /// The signal's errors and its completion are ignored, so the variable keeps its last
            /// value.
            /// </summary>
            public void OnError(Exception error)
            {
            }

            public void OnCompleted()
            {
            }
        }
    }
}
