/*
 * Supplies the allowed range for the sensor offset by scaling a fixed ±10 °C window into the
 * selected unit. SensorOffsetCalculatedParameter attaches it as its limiter provider, so the range
 * follows unit changes.
 */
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
    public class SensorOffsetCalculatedLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        public SensorOffsetCalculatedLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var p = GetSourceParameter<TemperatureUnitVirtualParameter>();
            double k = 1;
            // Any setting other than Fahrenheit keeps the factor at 1.
            if (p.Value == TemperatureUnit.Fahrenheit)
                k = 1.8;

            // Example: Celsius gives −10 to 10 and Fahrenheit gives −18 to 18. Both cover the same
            // temperature difference, since 10 × 1.8 = 18.
            return new NumericLimiter(k * -10.0, k * 10.0);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The unit parameter is the only source, and no value or write delegate is set here.
            return new CalculatedFloatParameterBuilder<SensorOffsetCalculatedLimitProvidingParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>()
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }

}
