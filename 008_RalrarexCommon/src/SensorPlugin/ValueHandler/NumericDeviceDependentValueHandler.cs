/*
 * Keeps a value of T that callers set through a transforming function and that can be reloaded
 * from the device through a second function. SetValue stores the function's result, not the input.
 * It raises ValueChanged only when EqualsToOneThousandth does not find that result equal to the
 * previous value. UpdateFromDevice overwrites the value without raising any event.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    /// <inheritdoc />
    public class NumericDeviceDependentValueHandler<T> : IDeviceDependentValueHandler<T>
    {
        /// <summary>
        /// Its result becomes the stored value, so it may clamp or round the input.
        /// </summary>
        private readonly Func<T, T> _setFunction;
        private readonly Func<T> _updateFromDeviceFunction;
        private T _value;

        /// <summary>
        /// Initializes a new <see cref="NumericDeviceDependentValueHandler{T}"/> instance.
        /// </summary>
        /// <param name="setFunction">setter function</param>
        /// <param name="updateFromDeviceFunction"> updateFromDevice function</param>
        public NumericDeviceDependentValueHandler(Func<T, T> setFunction, Func<T> updateFromDeviceFunction)
        {
            _setFunction = setFunction ?? throw new ArgumentNullException(nameof(setFunction));
            _updateFromDeviceFunction = updateFromDeviceFunction;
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
            var oldValue = Convert.ToDouble(_value);
            _value = _setFunction(value);
            var newValue = Convert.ToDouble(_value);
            if (!newValue.EqualsToOneThousandth(oldValue))
            {
                ValueChanged?.Invoke(this, new ValueChangedEventArgs<T>(_value));
            }
        }

        /// <inheritdoc />
        public void UpdateFromDevice()
        {
            // No event is raised here, so listeners learn of device values only through a later
            // SetValue that differs from them.
            _value = _updateFromDeviceFunction();
        }
    }
}
