/*
 * Converts a raw measurement to an output loop current in milliamperes, limited to 3.5 to 24. The
 * raw value first becomes a temperature or a resistance, depending on the sensor type class. That
 * value is expressed as a percentage of the user range from the lower and upper range parameters,
 * then mapped onto 4 to 20 mA. InjectParameters must run before Convert, which reads all four
 * stored parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

public class OutputCurrentConverter : IParameterBasedValueConverter<double>, IDisposable
{
    private readonly double _resistanceOffset;
    private readonly double _resistanceFactor;
    private TemperatureUnitVirtualParameter _temperatureUnit;
    private UserLrvParameter _tminParameter;
    private UserUrvParameter _tmaxParameter;
    private SensorTypeClassParameter _typeClassParameter;

    public OutputCurrentConverter(double resistanceOffset, double resistanceFactor)
    {
        _resistanceOffset = resistanceOffset;
        _resistanceFactor = resistanceFactor;
    }

    public Type ParameterType => typeof(TemperatureUnitVirtualParameter);

    public void Dispose()
    {
    }

    public double Convert(double value)
    {
        var procentValue = 0.0;

        // For RTD sensors, the raw value goes through the same 0.025 factor, 250 offset and unit
        // conversion as the temperature converter. Otherwise, the constructor's resistance offset
        // and factor apply.
        if (_typeClassParameter.IsRtd())
        {
            procentValue = (_temperatureUnit.GetTemperatureUnitConverterToScaled()(value * 0.025 - 250.0) -
                            _tminParameter.Value) / (_tmaxParameter.Value - _tminParameter.Value) * 100.0;
        }
        else
        {
            procentValue = ((value - _resistanceOffset) * _resistanceFactor - _tminParameter.Value) /
                           (_tmaxParameter.Value - _tminParameter.Value) * 100.0;
        }

        // Percent maps linearly onto 4 to 20 mA: 0 % gives 4, 50 % gives 12, 100 % gives 20. For a
        // range of 0 to 200, a value of 100 is 50 % and yields 12 mA.
        var miliampereValue = procentValue / 100.0 * 16.0 + 4.0;

        // Results below 3.5 mA or above 24 mA are pinned to those bounds, so values outside the
        // user range still give a current within 3.5 to 24.
        if (miliampereValue < 3.5)
            return 3.5;

        if (miliampereValue > 24)
            return 24.0;

        return miliampereValue;
    }

    public double ConvertBack(double value)
    {
        return _temperatureUnit.GetTemperatureUnitConverterToRaw()((value - 250.0) / 0.025);
    }

    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        _typeClassParameter = parameters.OfType<SensorTypeClassParameter>().First();
        _temperatureUnit = parameters.OfType<TemperatureUnitVirtualParameter>().First();
        _tminParameter = parameters.OfType<UserLrvParameter>().First();
        _tmaxParameter = parameters.OfType<UserUrvParameter>().First();
    }

    public event EventHandler ConversionChanged;
}
