using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Conversion
{
    /// <summary>
    /// A device variable seen through a converter: its value is converted when it is read and
    /// converted back when it is set (a temperature the device keeps in °C shown in the unit chosen
    /// on the device). Everything else is the device variable's own.
    /// </summary>
    public class ValueConversionVariableDecorator<T> : ISensorVariable<T>
    {
        private readonly ISensorVariable<T> _variable;
        private readonly IValueConverter<T> _converter;

        public ValueConversionVariableDecorator(ISensorVariable<T> variable, IValueConverter<T> converter)
        {
            _variable = variable;
            _converter = converter;
            // A changed conversion (another unit chosen) changes the value the variable shows.
            _converter.ConversionChanged += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            _variable.PropertyChanged += (sender, e) => PropertyChanged?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add => _variable.ValueChanged += value;
            remove => _variable.ValueChanged -= value;
        }

        public event EventHandler<VariableStateChangedEventArgs> StateChanged
        {
            add => _variable.StateChanged += value;
            remove => _variable.StateChanged -= value;
        }

        public T Value
        {
            get => _converter.Convert(_variable.Value);
            set => _variable.Value = _converter.ConvertBack(value);
        }

        public T GetDefaultValue() => _converter.Convert(_variable.GetDefaultValue());

        public IVariableState State => _variable.State;
        public string Id => _variable.Id;
        public bool IsDynamic => _variable.IsDynamic;
        public DataItemBase Item => _variable.Item;
        public bool IsWritable => _variable.IsWritable;
        public bool IsReadable => _variable.IsReadable;

        public bool ReadFromDevice() => _variable.ReadFromDevice();

        public void WriteToDevice() => _variable.WriteToDevice();
    }

    /// <summary>
    /// Makes the decorators of a parameter's variable.
    /// </summary>
    public static class ValueConversionVariableDecorator
    {
        /// <summary>
        /// Each variable of type T gets its own converter from createConverter; a converter that
        /// needs parameters gets the device model's, in which a TParameter decides the conversion.
        /// </summary>
        public static IVariableDecoratorFactory CreateFactory<T, TParameter>(Func<IValueConverter<T>> createConverter)
            where TParameter : IDeviceParameter
        {
            return new Factory<T, TParameter>(createConverter);
        }

        private class Factory<T, TParameter> : IVariableDecoratorFactory where TParameter : IDeviceParameter
        {
            private readonly Func<IValueConverter<T>> _createConverter;
            private IEnumerable<IDeviceParameter> _parameters = Enumerable.Empty<IDeviceParameter>();

            public Factory(Func<IValueConverter<T>> createConverter)
            {
                _createConverter = createConverter;
            }

            public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
            {
                _parameters = parameters.OfType<TParameter>().Cast<IDeviceParameter>().ToList();
            }

            public TVariable CreateDecorator<TVariable>(TVariable baseVariable)
            {
                if (baseVariable is not ISensorVariable<T> variable)
                {
                    return baseVariable;
                }

                var converter = _createConverter();
                (converter as INeedParameters)?.InjectParameters(_parameters);
                return (TVariable)(object)new ValueConversionVariableDecorator<T>(variable, converter);
            }
        }
    }
}
