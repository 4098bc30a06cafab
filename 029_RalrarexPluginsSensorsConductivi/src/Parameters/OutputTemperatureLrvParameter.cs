/*
 * Wraps a FloatParameter for the same slot, subindex 1 of "V_MediaTemp", that
 * OutputTemperatureLrvLongParameter reads as a long. It has the same 0.01 factor and 4 mA title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <inheritdoc />
    public class OutputTemperatureLrvParameter : FloatParameterDecoratorBase, IOutputTemperatureLrvParameter
    {
        /// <inheritdoc />
        public OutputTemperatureLrvParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets parameter builder
        /// </summary>
        /// <returns>A parameter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The float builder takes the same id, subindex, factor and title as the long variant.
            // Those settings must be changed in both builders together. If the factor multiplies,
            // a raw 2050 gives 20.5.
            return new FloatParameterBuilder<OutputTemperatureLrvParameter>()
                .WithVariableId("V_MediaTemp")
                .WithSubIndex(1)
                .WithFactor(0.01)
                .WithTitle("Temperature @ 4 mA");
        }
    }
}
