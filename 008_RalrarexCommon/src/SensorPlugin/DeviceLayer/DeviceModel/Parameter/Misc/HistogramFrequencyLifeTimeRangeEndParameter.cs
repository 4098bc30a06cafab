/*
 * Declares a float parameter for the end of a histogram range. It is mapped to sub-index 4 of
 * V_ProcessValue2ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramFrequencyLifeTimeRangeEndParameter : IFloatParameter
    {
    }

    public class HistogramFrequencyLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramFrequencyLifeTimeRangeEndParameter
    {
        public HistogramFrequencyLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Fluent form of the two settings that the start parameter sets with an object
            // initializer. It uses sub-index 4, where the start uses 3.
            return new FloatParameterBuilder<HistogramFrequencyLifeTimeRangeEndParameter>()
                .WithVariableId("V_ProcessValue2ResetableHistogram")
                .WithSubIndex(4);
        }
    }
}
