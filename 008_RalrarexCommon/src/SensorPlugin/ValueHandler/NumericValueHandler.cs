using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    /// <summary>
    /// Value handler for simply gettable / settable values.
    /// The value will be getter respectively setter directly and immediately.
    /// There are no other processing steps used.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class NumericValueHandler<T> : IValueHandler<T>
    {
        private T _value;

        /// <inheritdoc />
        public event EventHandler<ValueChangedEventArgs<T>> ValueChanged;

        /// <inheritdoc />
        public T GetValue()
        {
            return _value;
        }

        /// <inheritdoc />
        public double GetValueAsDouble()
        {
            return Convert.ToDouble(_value);
        }

        /// <inheritdoc />
        public void SetValue(T value)
        {
            // The value is taken before it is overwritten so that the change check has something
            // to compare against.
            var oldValue = Convert.ToDouble(_value);
            _value = value;
            var newValue = Convert.ToDouble(_value);
            // A value treated as equal by EqualsToOneThousandth is still stored but raises no
            // event.
            if (!newValue.EqualsToOneThousandth(oldValue))
            {
                ValueChanged?.Invoke(this, new ValueChangedEventArgs<T>(_value));
            }
        }
    }
}
