/*
 * Decorates a float device parameter as a histogram range end and returns a builder aimed at
 * sub-index 4 of V_ProcessValue2ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramFrequencyLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramFrequencyLifeTimeRangeEndParameter
    {
        public HistogramFrequencyLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses the chained extension methods, while the matching range-start class sets the
            // same variable id through an object initializer with sub-index 3.
            return new FloatParameterBuilder<HistogramFrequencyLifeTimeRangeEndParameter>().WithVariableId("V_ProcessValue2ResetableHistogram").WithSubIndex(4);
        }
    }
}
