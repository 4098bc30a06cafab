/*
 * Observable holders for single values decoded from process data. The base keeps the name and
 * raises PropertyChanged, and each subclass stores its own typed Value through SetValue.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation
{
    /// <summary>
    /// One named value decoded from a port's process data; Value changes raise PropertyChanged
    /// with the name "Value".
    /// </summary>
    public abstract class ProcessVariable : INotifyPropertyChanged
    {
        protected ProcessVariable(string name)
        {
            Name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        /// <summary>
        /// Stores the value and always raises PropertyChanged with the fixed name "Value", even
        /// when the value is unchanged, because every subclass names its typed property Value.
        /// </summary>
        protected void SetValue<T>(ref T field, T value)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
        }
    }

    /// <summary>
    /// Holds signed values in a long; the unsigned subclass uses ulong for values above
    /// long.MaxValue.
    /// </summary>
    public class IntegerProcessVariable : ProcessVariable
    {
        private long _value;

        public IntegerProcessVariable(string name) : base(name)
        {
        }

        public long Value
        {
            get => _value;
            set => SetValue(ref _value, value);
        }
    }

    public class UnsignedIntegerProcessVariable : ProcessVariable
    {
        private ulong _value;

        public UnsignedIntegerProcessVariable(string name) : base(name)
        {
        }

        public ulong Value
        {
            get => _value;
            set => SetValue(ref _value, value);
        }
    }

    public class BoolProcessVariable : ProcessVariable
    {
        private bool _value;

        public BoolProcessVariable(string name) : base(name)
        {
        }

        public bool Value
        {
            get => _value;
            set => SetValue(ref _value, value);
        }
    }
}
