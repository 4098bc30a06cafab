using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Advanced temperature compensation range 4
    /// </summary>
    public class AdvancedTemperatureCompensationRange4Parameter : FloatParameterDecoratorBase, IAdvancedTemperatureCompensationRange4Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedTemperatureCompensationRange4Parameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public AdvancedTemperatureCompensationRange4Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The range 4 coefficient is sub-index 1 of its variable. The range 4 target
            // temperature reads sub-index 3 of the same variable, so the two sub-indices must stay
            // distinct. The title is the unit shown to the user.
            return new FloatParameterBuilder<AdvancedTemperatureCompensationRange4Parameter>()
                .WithVariableId(VariableId.V_Cond_Input_Temp_Comp_Rng4)
                .WithSubIndex(1)
                .WithTitle("% / K²");
        }
    }
}
