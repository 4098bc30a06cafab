/*
 * Turns raw temperature counts into the user's chosen temperature unit and back. It applies a
 * fixed factor of 0.025 and offset of 250 around the unit conversion supplied by the temperature
 * unit parameter. InjectParameters must run first: it stores the unit and sensor type class
 * parameters and subscribes to both, so a change to either raises ConversionChanged. Dispose
 * unsubscribes from both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

public class MeasurementTemperatureConverter : IParameterBasedValueConverter<double>, IDisposable
{
    private TemperatureUnitVirtualParameter _temperatureUnit;
    private SensorTypeClassParameter _typeClassParameter;

    public void Dispose()
    {
        _temperatureUnit.ValueChanged -= TemperatureUnitValueChanged;
        _typeClassParameter.ValueChanged -= TemperatureUnitValueChanged;
    }
        
    public double Convert(double value)
    {
        // Raw 14000 gives 14000 × 0.025 − 250 = 100, and the unit converter is applied to that
        // result. The converter is fetched again on each call, so a unit change takes effect
        // immediately.
        return _temperatureUnit.GetTemperatureUnitConverterToScaled()(value * 0.025 - 250.0);
    }

    /// <summary>
    /// If the unit converter leaves 100 unchanged, this gives (100 + 250) / 0.025 = 14000, the raw
    /// value Convert started from.
    /// </summary>
    public double ConvertBack(double value)
    {
        // This converts from the configured unit first and then applies the inverse offset and
        // factor, the reverse of the order in Convert.
        return (_temperatureUnit.GetTemperatureUnitConverterToRaw()(value) + 250.0) / 0.025;
    }

    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        _temperatureUnit = parameters.OfType<TemperatureUnitVirtualParameter>().First();
        _typeClassParameter = parameters.OfType<SensorTypeClassParameter>().First();
        _temperatureUnit.ValueChanged += TemperatureUnitValueChanged;
        _typeClassParameter.ValueChanged += TemperatureUnitValueChanged;
    }

    private void TemperatureUnitValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ConversionChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ConversionChanged;
}
