/*
 * Maps sub-index 1 of the V_MeasurementRange variable to a float near limit, set through the
 * builder's object initializer and decorated around the float parameter handed to the constructor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementRange
{
    public class NearRangeParameter : FloatParameterDecoratorBase, INearRangeParameter
    {
        public NearRangeParameter(FloatParameter parameter) : base(parameter) {}
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The far limit reads sub-index 2, so the pair shares one variable.
            return new FloatParameterBuilder<NearRangeParameter>
            {
                Id = "V_MeasurementRange",
                SubIndex = 1,
                Title = "Near limit"
            };
        }
    }
}
