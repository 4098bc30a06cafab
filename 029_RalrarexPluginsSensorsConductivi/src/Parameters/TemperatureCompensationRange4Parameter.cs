/*
 * Decorates a float parameter for the fourth temperature-compensation range. Its long-valued
 * counterpart is the Range4 measurement-range decorator, which uses a different variable id and
 * sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureCompensationRange4Parameter : FloatParameterDecoratorBase, ITemperatureCompensationRange4Parameter
    {
        public TemperatureCompensationRange4Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        
        /// <summary>
        /// Sub-index 2 here differs from the sub-index 4 of the Range4 measurement-range parameter,
        /// even though both ids end in Rng4.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<TemperatureCompensationRange4Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng4")
                .WithSubIndex(2)
                .WithTitle("% / K");
        }
    }
}
