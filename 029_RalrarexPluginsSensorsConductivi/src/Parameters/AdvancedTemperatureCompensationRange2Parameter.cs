using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Wraps the range-2 compensation coefficient as a float. It sits at sub-index 1 of
    /// "V_Cond_Input_Temp_Comp_Rng2" and is titled with its unit, "% / K²".
    /// </summary>
    public class AdvancedTemperatureCompensationRange2Parameter : FloatParameterDecoratorBase,
        IAdvancedTemperatureCompensationRange2Parameter
    {
        public AdvancedTemperatureCompensationRange2Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Builds on FloatParameterBuilder typed to this class, so the resulting parameter is
        /// constructed as this decorator around a FloatParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new FloatParameterBuilder<AdvancedTemperatureCompensationRange2Parameter>();

            return builder
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng2")
                .WithSubIndex(1)
                .WithTitle("% / K²");
        }
    }
}
