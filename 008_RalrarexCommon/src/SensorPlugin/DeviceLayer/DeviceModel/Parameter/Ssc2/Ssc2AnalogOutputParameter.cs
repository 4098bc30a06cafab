/*
 * Describes a float parameter at sub-index 3 of "V_AnalogOutputSettings", filled in through an
 * object initializer on the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    public class Ssc2AnalogOutputParameter : FloatParameterDecoratorBase, ISsc2AnalogOutputParameter
    {
        public Ssc2AnalogOutputParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only Id and SubIndex are assigned; Title is left unset, unlike most builders here.
            return new FloatParameterBuilder<Ssc2AnalogOutputParameter>
            {
                Id = "V_AnalogOutputSettings",
                SubIndex = 3,
            };
        }
    }
}
