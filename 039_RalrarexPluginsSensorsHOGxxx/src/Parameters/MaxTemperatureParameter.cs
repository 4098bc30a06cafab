using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific max temperature parameter for HOG devices that extends the capabilities of the base float parameter.
    /// </summary>
    public class MaxTemperatureParameter : FloatParameterDecoratorBase, IMaxTemperatureParameter
    {
        /// <inheritdoc cref="MaxTemperatureParameter" />
        public MaxTemperatureParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        ///     Gets a builder to create new <see cref="MaxTemperatureParameter"/> instances.
        /// </summary>
        /// <returns>
        ///     A builder to create new <see cref="MaxTemperatureParameter"/> instances.
        /// </returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // NumberFormat.ThreeDecimal is applied before the Celsius unit, so the temperature is displayed
            // with three decimals. For example, 85 would show as 85.000.
            return new FloatParameterBuilder<MaxTemperatureParameter>().WithVariableId("SDL_DID_MAX_TEMPERATURE").WithTitle("Max. device temperature").WithNumberFormat(Common.Utils.NumberFormat.ThreeDecimal).WithUnit(Unit.Celsius);
        }
    }
}
