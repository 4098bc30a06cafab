/*
 * Turns the device's temperature read-out into a displayed value: the raw long is scaled to
 * degrees Celsius, then converted when the temperature unit parameter selects Fahrenheit, and the
 * shown unit is taken from that same parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// The cell temperature in the selected temperature unit: the read-out's hundredths of a degree
/// Celsius, converted to Fahrenheit when that unit is selected.
/// </summary>
public class TemperatureReadOutCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public TemperatureReadOutCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValue;
        parameter.CalcUnitFunc = _ => GetSourceParameter<TemperatureUnitParameter>().Unit;
    }

    private double CalcScaledValue(ICollection<IDeviceParameter> sources)
    {
        // The raw value is in hundredths of a degree: 2150 gives 21.5 °C, which shows as 70.7 °F
        // under Fahrenheit.
        var celsius = GetSourceParameter<TemperatureReadOutParameter>().Value * 0.01;
        // Any state other than Fahrenheit leaves the Celsius value as it is.
        return GetSourceParameter<TemperatureUnitParameter>().Value == TemperatureUnit.Fahrenheit
            ? UnitConverter.ConvertUnit(celsius, Unit.Celsius, Unit.Fahrenheit)
            : celsius;
    }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<TemperatureReadOutCalculatedParameter>()
        .WithTitle("Temperature")
        .WithNumberFormat(NumberFormat.TwoDecimal);
}
