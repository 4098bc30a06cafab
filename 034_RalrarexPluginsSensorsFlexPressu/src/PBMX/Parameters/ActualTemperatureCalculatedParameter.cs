/*
 * Turns the raw long cell temperature into a display value in the unit selected by the temperature
 * unit parameter. The raw value is read as hundredths of a degree Celsius. It is converted to
 * Fahrenheit only when that unit is selected. The unit delegate reports that same parameter's
 * unit, and the limiter spans the whole double range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class ActualTemperatureCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public ActualTemperatureCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            parameter.CalcLimiterFunc = _ => { return new NumericLimiter(double.MinValue, double.MaxValue); };
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            return GetSourceParameter<TemperatureUnitParameter>().Unit;
        }

        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var sensorTemperatureUnit = GetSourceParameter<TemperatureUnitParameter>().Unit;

            var temperatureMeasurement = GetSourceParameter<ActualTemperatureParameter>().ScaledValue;
            // The raw value is in hundredths, so a raw value of 2350 becomes 23.5 degrees Celsius.
            var sensorTemperatureValueInDegreeCelsius = temperatureMeasurement * 0.01;

            if (sensorTemperatureUnit == Unit.Fahrenheit)
            {
                return UnitConverter.ConvertUnit(sensorTemperatureValueInDegreeCelsius, Unit.Celsius, Unit.Fahrenheit);
            }

            // Any unit other than Fahrenheit receives the Celsius value as is, with no further
            // conversion.
            return sensorTemperatureValueInDegreeCelsius;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<ActualTemperatureCalculatedParameter>()
                .WithVariableId("Temperature measurement")
                .WithTitle("Temperature");
        }

    }
    
}
