/*
 * Exposes sub-index 3 of V_DeviceTemperature as the resettable maximum temperature, a float shown
 * with one decimal and given a 2000 ms update interval; the builder sets no unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
    public class TemperatureResettableMaxParameter : FloatParameterDecoratorBase, ITemperatureResettableMaxParameter
    {   
        public TemperatureResettableMaxParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The matching minimum sits at sub-index 2 of the same variable, with the same
            // interval and format.
            return new FloatParameterBuilder<TemperatureResettableMaxParameter>
            {
                Id = "V_DeviceTemperature",
                SubIndex = 3,
                UpdateIntervalMs = 2000,
                Title = "Maximum",
                NumberFormat = NumberFormat.OneDecimal
            };
        }
    }
}
