using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Wraps a float device parameter for the range-1 compensation coefficient. It is addressed as
    /// sub-index 1 of "V_Cond_Input_Temp_Comp_Rng1", and its title gives the unit, "% / K²".
    /// </summary>
    public class AdvancedTemperatureCompensationRange1Parameter : FloatParameterDecoratorBase,
        IAdvancedTemperatureCompensationRange1Parameter
    {
        public AdvancedTemperatureCompensationRange1Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Static so the description exists before any instance does. The builder's type argument
        /// is this class, whose constructor takes the FloatParameter it decorates.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new FloatParameterBuilder<AdvancedTemperatureCompensationRange1Parameter>();

            return builder
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng1")
                .WithSubIndex(1)
                .WithTitle("% / K²");
        }
    }
}
