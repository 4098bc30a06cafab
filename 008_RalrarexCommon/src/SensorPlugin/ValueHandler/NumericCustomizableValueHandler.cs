using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    /// <summary>
    /// The object shall be used to specify value setting and getting explicitly.
    /// The evaluation of setter and getter is made by a individual functions which can be passed via constructor.
    /// As soon as the value is changed the appropriate event will be fired. So a third function is not necessary any more.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class NumericCustomizableValueHandler<T> : IValueHandler<T>
    {
        /// <summary>
        /// Maps the requested value to the value actually stored; its result, not the argument, is
        /// kept and reported.
        /// </summary>
        private readonly Func<T, T> _setFunction;
        private T _value;

        /// <summary>
        /// Initializes a new <see cref="NumericCustomizableValueHandler{T}"/> instance.
        /// </summary>
        /// <param name="setFunction">setter function</param>
        public NumericCustomizableValueHandler(Func<T, T> setFunction)
        {
            // A setter function is required because every SetValue call goes through it.
            _setFunction = setFunction ?? throw new ArgumentNullException(nameof(setFunction));
        }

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
            // The old value is read before the setter function runs so that the comparison sees
            // the value from before this call.
            var oldValue = Convert.ToDouble(_value);
            _value = _setFunction(value);
            var newValue = Convert.ToDouble(_value);
            // Equality is checked with EqualsToOneThousandth on the double forms, so a setter
            // result treated as equal to the old value raises no event.
            if (!newValue.EqualsToOneThousandth(oldValue))
            {
                ValueChanged?.Invoke(this, new ValueChangedEventArgs<T>(_value));
            }
        }
    }
}
