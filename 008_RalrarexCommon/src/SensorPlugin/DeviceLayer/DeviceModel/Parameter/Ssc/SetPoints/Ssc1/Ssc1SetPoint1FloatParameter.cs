/*
 * Wraps a float device parameter as SSC1's first switch point, and supplies the builder that
 * describes it as sub-index 1 of the variable "V_SSC1_Setpoints", titled "Switch point 1".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints
{
    public class Ssc1SetPoint1FloatParameter : FloatParameterDecoratorBase, ISsc1SetPoint1FloatParameter
    {
        public Ssc1SetPoint1FloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the long-valued set-point builders, this one is set up through an object
            // initializer that assigns Id, SubIndex and Title as properties, not through chained
            // With calls.
            return new FloatParameterBuilder<Ssc1SetPoint1FloatParameter>
            {
                Id = "V_SSC1_Setpoints",
                SubIndex = 1,
                Title = "Switch point 1"
            };
        }
    }
}
