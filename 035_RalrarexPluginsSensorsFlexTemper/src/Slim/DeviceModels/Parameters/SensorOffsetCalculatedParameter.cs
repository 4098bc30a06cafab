/*
 * Converts the raw offset variable into a temperature offset in the selected unit and back again.
 * The raw value uses sign and magnitude: counts below 32768 are positive offsets, and counts from
 * 32768 up hold the amount above 32768 as a negative offset, at 0.025 °C per count.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class SensorOffsetCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public SensorOffsetCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var unitParams = GetSourceParameter<TemperatureUnitVirtualParameter>();

            // Every setting other than Fahrenheit reports Celsius.
            if (unitParams.Value != TemperatureUnit.Fahrenheit) return Unit.Celsius;
            return Unit.Fahrenheit;
        }

        private double CalcScaleFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            var p = GetSourceParameter<SensorOffsetParameter>();
            var pUnit = GetSourceParameter<TemperatureUnitVirtualParameter>();
            var converter = pUnit.GetTemperatureUnitConverterToScaled();

            double scaleTemperature;

            // Example: raw 40 reads 40 × 0.025 = 1.0, and raw 32808 reads (32808 − 32768) × −0.025
            // = −1.0.
            if (p.Value >= 32768)
                scaleTemperature = (p.Value - 32768) * -0.025;
            else
                scaleTemperature = p.Value * 0.025;

            // An offset is a difference, so Fahrenheit only scales it by 1.8 and adds no 32°
            // shift.
            if (pUnit.Value == TemperatureUnit.Fahrenheit)
                return scaleTemperature * 1.8;

            return scaleTemperature;
        }

        private void CalcRawValueFunc(ICollection<IDeviceParameter> sourceParameters, double scaled)
        {
            var p = GetSourceParameter<SensorOffsetParameter>();
            var pUnit = GetSourceParameter<TemperatureUnitVirtualParameter>();
            

            double calc = scaled;

            // Fahrenheit input is first turned back into a Celsius difference.
            if (pUnit.Value == TemperatureUnit.Fahrenheit)
                calc = scaled / 1.8;

            calc /= 0.025;

            var value = (long)Math.Round(calc);
            // Negative counts are stored as 32768 plus their magnitude. For example, −1.8 °F
            // becomes −1 °C, then −40 counts, then raw 32808, which reverses the read path.
            if (value < 0)
                value = 32768 + Math.Abs(value);

            p.Value = value;
        }

        /// <summary>
        /// The limiter-providing parameter bounds written values, and the unit parameter is a
        /// source so both delegates can read it.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<SensorOffsetCalculatedParameter>()
                .WithSourceParameter<SensorOffsetParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>()
                .WithLimiterProvidingParameter<SensorOffsetCalculatedLimitProvidingParameter>()
                .WithTitle("Sensor Offset")
                .WithUnit(Unit.Celsius)
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }
}
