/*
 * Wraps a float device parameter holding a user temperature offset and supplies its builder, which
 * ties the variable id, sub-index 11, a 0.01 factor and a title to this decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureOffsetParameter : FloatParameterDecoratorBase, ITemperatureOffsetParameter
    {
        public TemperatureOffsetParameter(FloatParameter parameter) : base(parameter)
        {
        }

       
        /// <summary>
        /// This is the only builder in these files that sets a factor. The range builders leave it
        /// unset.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<TemperatureOffsetParameter>()
                .WithVariableId("V_User_Offset")
                .WithSubIndex(11)
                .WithFactor(0.01)
                .WithTitle("Temperature offset");
        }
    }
}
