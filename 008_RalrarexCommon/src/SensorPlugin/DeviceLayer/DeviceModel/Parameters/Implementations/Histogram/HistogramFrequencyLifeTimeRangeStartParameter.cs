/*
 * Decorates a float device parameter as a histogram range start, with a builder that targets
 * sub-index 3 of V_ProcessValue2ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramFrequencyLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramFrequencyLifeTimeRangeStartParameter
    {
        /// <summary>
        /// The constructor only forwards the wrapped FloatParameter to the decorator base, and this
        /// class adds no state of its own.
        /// </summary>
        public HistogramFrequencyLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<HistogramFrequencyLifeTimeRangeStartParameter>()
            {
                Id = "V_ProcessValue2ResetableHistogram",
                SubIndex = 3
            };
        }
    }
}
