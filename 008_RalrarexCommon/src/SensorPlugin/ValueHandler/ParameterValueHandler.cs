using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    /// <summary>
    /// ValueHandler which links its values to a <see cref="IDeviceParameter"/> of the device.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ParameterValueHandler<T> : IDeviceDependentValueHandler<T>, IDisposable
    {
        private readonly IDeviceParameter _parameter;
        /// <summary>
        /// Receives the current value first and the requested value second, both as doubles; the
        /// value is written only if it returns true.
        /// </summary>
        private readonly Func<double, double, bool> _validateNewValueFunc;

        /// <summary>
        /// Initializes <see cref="ParameterValueHandler{T}"/>
        /// </summary>
        /// <param name="parameter">Parameter which should be handled</param>
        /// <param name="validateNewValueFunc">Function that is called when a new value should be set. The function validates if the new value should be assigned or not.</param>
        public ParameterValueHandler(IDeviceParameter parameter, Func<double, double, bool> validateNewValueFunc = null)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            // Without a validation function, a write happens only when the values differ by
            // EqualsToOneThousandth.
            _validateNewValueFunc = validateNewValueFunc ?? DefaultNewValueValidation;
            // The handler holds a subscription on the parameter until Dispose removes it, so
            // changes from the device are forwarded as ValueChanged.
            _parameter.ValueChanged += Parameter_ValueChanged;
        }

        /// <inheritdoc />
        public event EventHandler<ValueChangedEventArgs<T>> ValueChanged;

        /// <inheritdoc />
        public void UpdateFromDevice()
        {
            _parameter.UpdateIfDynamicOrNotInSync();
        }

        /// <inheritdoc />
        public T GetValue()
        {
            return GetParameterValueAsT();
        }

        /// <inheritdoc />
        public double GetValueAsDouble()
        {
            return Convert.ToDouble(_parameter.ValueObject);
        }

        /// <inheritdoc />
        public void SetValue(T value)
        {
            var oldValue = Convert.ToDouble(_parameter.ValueObject);
            if (_validateNewValueFunc(oldValue, Convert.ToDouble(value)))
            {
                // Assigning ValueObject may also make the parameter raise its own ValueChanged,
                // which Parameter_ValueChanged forwards in addition to the event below.
                _parameter.ValueObject = value;
                ValueChanged?.Invoke(this, new ValueChangedEventArgs<T>(value));
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _parameter.ValueChanged -= Parameter_ValueChanged;
        }

        private T GetParameterValueAsT()
        {
            // Convert.ChangeType throws if the parameter value cannot be converted to T, for
            // example a null value when T is a value type.
            return (T)Convert.ChangeType(_parameter.ValueObject, typeof(T));
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs<T>(GetParameterValueAsT()));
        }

        private bool DefaultNewValueValidation(double newValue, double oldValue)
        {
            // The comparison is symmetric, so the order in which the two values are passed does
            // not change the result.
            return !newValue.EqualsToOneThousandth(oldValue);
        }
    }
}
