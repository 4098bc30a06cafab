/*
 * Wraps a LongParameter for subindex 1 of "V_MediaTemp", titled as the temperature at the 4 mA end
 * of the output. Values are scaled by a factor of 0.01.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <inheritdoc />
    public class OutputTemperatureLrvLongParameter : LongParameterDecoratorBase, IOutputTemperatureLrvLongParameter
    {
        /// <inheritdoc />
        public OutputTemperatureLrvLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets parameter builder
        /// </summary>
        /// <returns>A parameter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 is the 4 mA end, and OutputTemperatureUrvLongParameter uses subindex 2
            // for the 20 mA end. If the factor multiplies, a raw 2500 gives 25.
            return new LongParameterBuilder<OutputTemperatureLrvLongParameter>()
                .WithVariableId("V_MediaTemp")
                .WithSubIndex(1)
                .WithFactor(0.01)
                .WithTitle("Temperature @ 4 mA");
        }
    }
}
