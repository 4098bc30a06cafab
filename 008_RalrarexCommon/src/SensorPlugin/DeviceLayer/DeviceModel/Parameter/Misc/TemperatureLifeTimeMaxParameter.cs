/*
 * Exposes a float device temperature value titled Maximum. Unlike the long parameters around it,
 * it wraps a FloatParameter, and GetBuilder fills its builder through an object initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class TemperatureLifeTimeMaxParameter : FloatParameterDecoratorBase,
        ITemperatureLifeTimeMaxParameter
    {
        public TemperatureLifeTimeMaxParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 5 of V_DeviceTemperature is refreshed every 2000 ms and shown with one
            // decimal. The Minimum parameter uses sub-index 4 with the same settings.
            return new FloatParameterBuilder<TemperatureLifeTimeMaxParameter>
            {
                Id = "V_DeviceTemperature",
                SubIndex = 5,
                UpdateIntervalMs = 2000,
                Title = "Maximum",
                NumberFormat = Ralrarex.Common.Utils.NumberFormat.OneDecimal
            };
        }
    }
}
