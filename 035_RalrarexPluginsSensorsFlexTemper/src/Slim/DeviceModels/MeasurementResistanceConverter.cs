/*
 * Converts raw resistance readings by subtracting a fixed offset and multiplying by a fixed
 * factor, both given at construction. InjectParameters subscribes to the sensor type class
 * parameter, so every change to it raises ConversionChanged and listeners can re-read converted
 * values. Dispose removes that subscription, so it expects InjectParameters to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

public class MeasurementResistanceConverter : IParameterBasedValueConverter<double>, IDisposable
{
    private readonly double _resistanceOffset;
    private readonly double _resistanceFactor;
    private SensorTypeClassParameter _typeClassParameter;

    public MeasurementResistanceConverter(double resistanceOffset, double resistanceFactor)
    {
        _resistanceOffset = resistanceOffset;
        _resistanceFactor = resistanceFactor;
    }

    public void Dispose()
    {
        _typeClassParameter.ValueChanged -= TemperatureUnitValueChanged;
    }
        
    /// <summary>
    /// With offset 10000 and factor 0.015625, raw 16400 gives (16400 − 10000) × 0.015625 = 100.
    /// </summary>
    public double Convert(double value)
    {
        return (value - _resistanceOffset) * _resistanceFactor;
    }

    /// <summary>
    /// Exact inverse of Convert: 100 / 0.015625 + 10000 gives back 16400.
    /// </summary>
    public double ConvertBack(double value)
    {
        return value / _resistanceFactor + _resistanceOffset;
    }

    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        _typeClassParameter = parameters.OfType<SensorTypeClassParameter>().First();
        _typeClassParameter.ValueChanged += TemperatureUnitValueChanged;
    }

    private void TemperatureUnitValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ConversionChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ConversionChanged;
}
