/*
 * Maps sub-index 2 of the V_MeasurementRange variable to a float far limit; the static builder
 * fixes that address and title, and the instance only decorates the float parameter it receives.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementRange
{
    public class FarRangeParameter : FloatParameterDecoratorBase, IFarRangeParameter
    {
        public FarRangeParameter(FloatParameter parameter) : base(parameter) {}
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of the same variable is the near limit.
            return new FloatParameterBuilder<FarRangeParameter>
            {
                Id = "V_MeasurementRange",
                SubIndex = 2,
                Title = "Far limit"
            };
        }
    }
}
