/*
 * Decorates a float parameter for the third temperature-compensation range; the static builder
 * ties its Rng3 variable id, sub-index and title to this decorator type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureCompensationRange3Parameter : FloatParameterDecoratorBase, ITemperatureCompensationRange3Parameter
    {
        public TemperatureCompensationRange3Parameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Unlike the measurement-range decorator, this builder adds no states. It only sets the
        /// id, sub-index 2 and the "% / K" title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<TemperatureCompensationRange3Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng3")
                .WithSubIndex(2)
                .WithTitle("% / K");
        }
    }
}
