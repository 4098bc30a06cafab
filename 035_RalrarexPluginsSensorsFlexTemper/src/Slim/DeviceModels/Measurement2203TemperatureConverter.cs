/*
 * Converts a raw reading to a temperature between the FlexTop2203 user LRV and URV parameters,
 * then into the unit set by TemperatureUnitVirtualParameter. InjectParameters must run before any
 * conversion because it selects those three parameters and subscribes to unit changes. Dispose
 * removes that subscription. A unit change raises ConversionChanged so consumers can convert
 * again.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using UserLrvParameter = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.UserLrvParameter;
using UserUrvParameter = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.UserUrvParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class Measurement2203TemperatureConverter : IParameterBasedValueConverter<double>, IDisposable
    {
        private UserLrvParameter _lrv;
        private TemperatureUnitVirtualParameter _temperatureUnit;
        private UserUrvParameter _urv;

        public event EventHandler ConversionChanged;

        public void Dispose()
        {
            _temperatureUnit.ValueChanged -= TemperatureUnitValueChanged;
        }

        public double Convert(double value)
        {
            // The raw value times 3.5 is mapped linearly. A product of 4000 gives LRV, and each
            // count above 4000 adds the LRV-to-URV span divided by 16000.
            var result = value * 3.5;
            var r = ((_urv.Value - _lrv.Value)
                / 16000) * (result - 4000) + _lrv.Value;

            return _temperatureUnit.GetTemperatureUnitConverterToScaled()(r);
        }

        public double ConvertBack(double value)
        {
            // ConvertBack applies its own offset 250 and factor 0.025 before the unit conversion
            // instead of inverting Convert.
            var result = _temperatureUnit.GetTemperatureUnitConverterToRaw()((value - 250.0) / 0.025);
            return result;
        }

        public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
        {
            // First throws InvalidOperationException if the sequence lacks any of the three
            // parameter types.
            _temperatureUnit = parameters.OfType<TemperatureUnitVirtualParameter>().First();
            _lrv = parameters.OfType<UserLrvParameter>().First();
            _urv = parameters.OfType<UserUrvParameter>().First();
            _temperatureUnit.ValueChanged += TemperatureUnitValueChanged;
        }

        private void TemperatureUnitValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            ConversionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
