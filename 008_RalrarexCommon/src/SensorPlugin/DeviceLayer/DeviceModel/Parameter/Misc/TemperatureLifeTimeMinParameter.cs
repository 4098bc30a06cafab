/*
 * Exposes a float device temperature value titled Minimum. Unlike the long parameters around it,
 * it wraps a FloatParameter, and GetBuilder fills its builder through an object initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class TemperatureLifeTimeMinParameter : FloatParameterDecoratorBase,
        ITemperatureLifeTimeMinParameter
    {
        public TemperatureLifeTimeMinParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 of V_DeviceTemperature is refreshed every 2000 ms and shown with one
            // decimal. The Maximum parameter uses sub-index 5 with the same settings.
            return new FloatParameterBuilder<TemperatureLifeTimeMinParameter>
            {
                Id = "V_DeviceTemperature",
                SubIndex = 4,
                UpdateIntervalMs = 2000,
                Title = "Minimum",
                NumberFormat = Ralrarex.Common.Utils.NumberFormat.OneDecimal
            };
        }
    }
}
