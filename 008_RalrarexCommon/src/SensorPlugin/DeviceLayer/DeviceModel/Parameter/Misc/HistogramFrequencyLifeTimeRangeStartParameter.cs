/*
 * Declares a float parameter for the start of a histogram range. It is mapped to sub-index 3 of
 * V_ProcessValue2ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramFrequencyLifeTimeRangeStartParameter : IFloatParameter
    {
    }

    public class HistogramFrequencyLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramFrequencyLifeTimeRangeStartParameter
    {
        public HistogramFrequencyLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 is the range start, and the matching end parameter reads sub-index 4 of
            // this variable. No title, unit or interval is set.
            var builder = new FloatParameterBuilder<HistogramFrequencyLifeTimeRangeStartParameter>
            {
                Id = "V_ProcessValue2ResetableHistogram",
                SubIndex = 3
            };
            return builder;
        }
    }
}
