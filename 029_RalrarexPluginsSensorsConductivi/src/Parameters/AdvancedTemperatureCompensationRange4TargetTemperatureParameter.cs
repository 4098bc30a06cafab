/*
 * Wraps a long-valued device parameter as the target temperature of advanced temperature
 * compensation range 4. Its static builder binds it to sub-index 3 of the range 4 compensation
 * variable, with a factor of 0.01 and a fixed title. The constructor only passes the LongParameter
 * on to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Target temperature
    /// </summary>
    public class AdvancedTemperatureCompensationRange4TargetTemperatureParameter : LongParameterDecoratorBase, IAdvancedTemperatureCompensationRange4TargetTemperatureParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedTemperatureCompensationRange4TargetTemperatureParameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public AdvancedTemperatureCompensationRange4TargetTemperatureParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of this same variable is built as a float with no factor by the range 4
            // coefficient parameter, so the two entries depend on keeping distinct sub-indices.
            return new LongParameterBuilder<AdvancedTemperatureCompensationRange4TargetTemperatureParameter>()
                .WithVariableId(VariableId.V_Cond_Input_Temp_Comp_Rng4)
                .WithSubIndex(3)
                .WithFactor(0.01)
                .WithTitle("Target temperature");
        }
    }
}
