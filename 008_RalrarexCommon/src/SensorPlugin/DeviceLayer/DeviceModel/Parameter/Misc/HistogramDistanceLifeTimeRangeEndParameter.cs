/*
 * Declares a float parameter for the end of a histogram range. It is mapped to sub-index 4 of
 * V_ProcessValue1ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramDistanceLifeTimeRangeEndParameter : IFloatParameter
    {
    }

    public class HistogramDistanceLifeTimeRangeEndParameter : FloatParameterDecoratorBase,
        IHistogramDistanceLifeTimeRangeEndParameter
    {
        public HistogramDistanceLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 holds the range end, while HistogramDistanceLifeTimeRangeStartParameter
            // reads sub-index 3 of the same variable. No title, unit or interval is set.
            var builder = new FloatParameterBuilder<HistogramDistanceLifeTimeRangeEndParameter>
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndex = 4
            };
            return builder;
        }
    }
}
