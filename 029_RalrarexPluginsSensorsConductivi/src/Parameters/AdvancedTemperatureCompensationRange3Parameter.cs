/*
 * Wraps the range-3 compensation coefficient as a float, addressed at sub-index 1 of
 * "V_Cond_Input_Temp_Comp_Rng3" and titled with the unit "% / K²".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class AdvancedTemperatureCompensationRange3Parameter : FloatParameterDecoratorBase,
        IAdvancedTemperatureCompensationRange3Parameter
    {
        public AdvancedTemperatureCompensationRange3Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Static factory for the parameter description. The chain sets only the variable id, the
        /// sub-index and the title, with no factor or states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new FloatParameterBuilder<AdvancedTemperatureCompensationRange3Parameter>();

            return builder
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng3")
                .WithSubIndex(1)
                .WithTitle("% / K²");
        }
    }
}
