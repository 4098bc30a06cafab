/*
 * Converts measurement temperatures between the device's raw value, which is multiplied by 0.01
 * and treated as Celsius, and a scaled value in the unit that TemperatureUnitParameter selects.
 * InjectParameters must run before Convert, ConvertBack or Dispose, because it sets the only field
 * and subscribes to unit changes. Each unit change is passed on as ConversionChanged so that
 * listeners can recompute. The extension methods choose the lambda for each direction from the
 * unit value at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class MeasurementTemperatureConverter : IParameterBasedValueConverter<double>
{
    private TemperatureUnitParameter _temperatureUnit;
    public event EventHandler ConversionChanged;

    public void Dispose()
    {
        _temperatureUnit.ValueChanged -= TemperatureUnitValueChanged;
    }

    public double Convert(double value)
    {
        return _temperatureUnit.GetTemperatureUnitConverterToScaled().Invoke(value);
    }

    public double ConvertBack(double value)
    {
        return _temperatureUnit.GetTemperatureUnitConverterToRaw().Invoke(value);
    }

    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        // First throws when the sequence holds no TemperatureUnitParameter, so the temperature
        // unit must be among the injected parameters.
        _temperatureUnit = parameters.OfType<TemperatureUnitParameter>().First();
        _temperatureUnit.ValueChanged += TemperatureUnitValueChanged;
    }

    private void TemperatureUnitValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ConversionChanged?.Invoke(this, EventArgs.Empty);
    }
}

internal static class UnitConversionExtension
{
    public static Func<double, double> GetTemperatureUnitConverterToRaw(this TemperatureUnitParameter p)
    {
        if (p.Value == TemperatureUnit.dDC)
            return x => UnitConverter.ConvertUnit(x/0.01, Unit.Celsius, Unit.Celsius);//b=0.01 is scale factor

        // Any unit other than dDC is treated as Fahrenheit. The value is converted to Celsius
        // first and then divided by 0.01.
        return x => UnitConverter.ConvertUnit(x, Unit.Fahrenheit, Unit.Celsius)/0.01;//b=0.01 is scale factor
    }

    public static Func<double, double> GetTemperatureUnitConverterToScaled(this TemperatureUnitParameter p)
    {
        //for show measurement information
        //[RawValue][UNIT = Unit.dDC] -> [ScaledValue][UNIT = Unit.Celsius]
        if(p.Value == TemperatureUnit.dDC)
            return x => UnitConverter.ConvertUnit(x*0.01, Unit.Celsius, Unit.Celsius);//b=0.01 is scale factor

        return x => UnitConverter.ConvertUnit(x*0.01, Unit.Celsius, Unit.Fahrenheit);//b=0.01 is scale factor
    }
}
