/*
 * Wraps a long-valued device parameter as the target temperature of advanced temperature
 * compensation range 3. Its static builder binds it to sub-index 3 of the range 3 compensation
 * variable, with a factor of 0.01 and a fixed title. The constructor only hands the given
 * LongParameter to the decorator base, so all value handling comes from there.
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
    public class AdvancedTemperatureCompensationRange3TargetTemperatureParameter : LongParameterDecoratorBase, IAdvancedTemperatureCompensationRange3TargetTemperatureParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedTemperatureCompensationRange3TargetTemperatureParameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public AdvancedTemperatureCompensationRange3TargetTemperatureParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Range 4 uses the same sub-index 3 and factor under its own variable id, so the
            // variable id alone tells the two target temperatures apart.
            return new LongParameterBuilder<AdvancedTemperatureCompensationRange3TargetTemperatureParameter>()
                .WithVariableId(VariableId.V_Cond_Input_Temp_Comp_Rng3)
                .WithSubIndex(3)
                .WithFactor(0.01)
                .WithTitle("Target temperature");
        }
    }
}
