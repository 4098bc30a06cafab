/*
 * Describes switch point 2 as a float parameter, built with an object initializer instead of the
 * fluent With calls. It names the same variable id and sub-index as Ssc1SetPoint2Parameter, which
 * reads that slot as a long.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints
{
    public class Ssc1SetPoint2FloatParameter : FloatParameterDecoratorBase, ISsc1SetPoint2FloatParameter
    {
        public Ssc1SetPoint2FloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<Ssc1SetPoint2FloatParameter>
            {
                Id = "V_SSC1_Setpoints",
                SubIndex = 2,
                Title = "Switch point 2",
            };
        }
    }
}
