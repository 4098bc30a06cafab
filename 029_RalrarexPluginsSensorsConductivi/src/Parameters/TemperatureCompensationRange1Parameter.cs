/*
 * Wraps a float device parameter for the first temperature-compensation range and exposes a
 * builder whose generic argument makes each built instance this decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureCompensationRange1Parameter : FloatParameterDecoratorBase, ITemperatureCompensationRange1Parameter
    {
        public TemperatureCompensationRange1Parameter(FloatParameter parameter) : base(parameter)
        {
        }

       
        /// <summary>
        /// Sub-index 2 is also used by the Range2, Range3 and Range4 decorators, so only the
        /// variable id ending in Rng1 tells this parameter apart.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<TemperatureCompensationRange1Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng1")
                .WithSubIndex(2)
                .WithTitle("% / K");
        }
    }
}
