/*
 * Wraps a LongParameter for subindex 2 of "V_MediaTemp", titled as the temperature at the 20 mA
 * end of the output. Values are scaled by a factor of 0.01.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <inheritdoc />
    public class OutputTemperatureUrvLongParameter : LongParameterDecoratorBase, IOutputTemperatureUrvLongParameter
    {
        /// <inheritdoc />
        public OutputTemperatureUrvLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets parameter builder
        /// </summary>
        /// <returns>A parameter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 is the 20 mA end, paired with subindex 1 for the 4 mA end in the LRV
            // parameters. If the factor multiplies, a raw 10000 gives 100.
            return new LongParameterBuilder<OutputTemperatureUrvLongParameter>()
                .WithVariableId("V_MediaTemp")
                .WithSubIndex(2)
                .WithFactor(0.01)
                .WithTitle("Temperature @ 20 mA");
        }
    }
}
