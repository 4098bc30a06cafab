/*
 * Converts raw temperature values to displayed ones and back, scaling by 0.01 and also converting
 * Celsius to Fahrenheit when the injected TemperatureUnitParameter is in its Fahrenheit state.
 * InjectParameters must run before Convert or ConvertBack, because both read the unit field it
 * sets.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public class MeasurementTemperatureConverter : IParameterBasedValueConverter<double>
{
    public void Dispose()
    {
    }

    public event EventHandler ConversionChanged;

    private const double ScalingFactor = 0.01;

    private TemperatureUnitParameter _temperatureUnit;

    public double Convert(double value)
    {
        // Example: a raw value of 2500 gives 25.0 °C, or 77 °F in the Fahrenheit state; every
        // other state returns plain scaled Celsius.
        return _temperatureUnit.ActualStateFlag switch
        {
            TemperatureUnitParameter.States.Fahrenheit => UnitConverter.ConvertUnit(value * ScalingFactor, Unit.Celsius,
                Unit.Fahrenheit),
            _ => value * ScalingFactor
        };
    }

    public double ConvertBack(double value)
    {
        // This is the inverse of Convert: 77 °F becomes 25 °C, then 2500.
        return _temperatureUnit.ActualStateFlag switch
        {
            TemperatureUnitParameter.States.Fahrenheit => UnitConverter.ConvertUnit(value, Unit.Fahrenheit, Unit.Celsius) /
                                                          ScalingFactor,
            _ => value / ScalingFactor
        };
    }

    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        // First() throws if the list holds no TemperatureUnitParameter.
        _temperatureUnit = parameters.OfType<TemperatureUnitParameter>().First();
    }
}
