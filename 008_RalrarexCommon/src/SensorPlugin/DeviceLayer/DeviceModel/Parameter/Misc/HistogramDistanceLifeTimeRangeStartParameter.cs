/*
 * Declares a float parameter for the start of a histogram range. It is mapped to sub-index 3 of
 * V_ProcessValue1ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramDistanceLifeTimeRangeStartParameter : IFloatParameter
    {
    }

    public class HistogramDistanceLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramDistanceLifeTimeRangeStartParameter
    {
        public HistogramDistanceLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 is the range start, paired with the end parameter at sub-index 4 of the
            // same variable. Only the id and sub-index are configured.
            var builder = new FloatParameterBuilder<HistogramDistanceLifeTimeRangeStartParameter>
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndex = 3
            };
            return builder;
        }
    }
}
