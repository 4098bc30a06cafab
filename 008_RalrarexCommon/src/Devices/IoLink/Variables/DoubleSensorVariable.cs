/*
 * Nullable double sensor variable that delegates device reads, writes and the default value to its
 * handler, keeping the local copy in _value.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    /// <summary>
    /// Nullable double variable built on a handler; null means no value is known and nothing is
    /// written.
    /// </summary>
    public class DoubleSensorVariable : SensorVariable<double?>
    {
        public DoubleSensorVariable(IDataItem item, VariableHandler<double?> handler) : base(handler, item)
        {
            Initialize();
        }

        private double? _value;
        public override double? Value
        {
            get => _value;
            set
            {
                // Only a real change marks the variable LocallyChanged, so assigning the current
                // value keeps its state. NaN never equals itself, so assigning NaN counts as a
                // change each time.
                if (_value != value)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override double? GetDefaultValue()
        {
            return Handler.GetDefaultValue();
        }

        protected override void InitWithDefaultValue()
        {
            // Sets the field directly, so taking the default does not mark the variable
            // LocallyChanged.
            _value = GetDefaultValue();
        }

        protected override bool IsLocalValueNull()
        {
            return !_value.HasValue;
        }

        protected override void WriteValue()
        {
            if (!_value.HasValue) return;
            Handler.WriteValue(_value);
        }

        /// <summary>
        /// Returns whether the read changed the local value; reading null over a null value counts
        /// as unchanged.
        /// </summary>
        protected override bool ReadValue()
        {
            var read = Handler.ReadValue();

            // value has not changed
            if (read == _value)
            {
                return false;
            }

            _value = read;
            return true;
        }
    }
}
