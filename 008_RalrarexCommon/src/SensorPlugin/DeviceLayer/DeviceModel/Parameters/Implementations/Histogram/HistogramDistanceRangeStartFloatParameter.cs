/*
 * Wraps a float device parameter in a histogram range-start type and provides a builder that maps
 * it to sub-index 3 of V_ProcessValue1ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramDistanceRangeStartFloatParameter : FloatParameterDecoratorBase, IHistogramDistanceRangeStartFloatParameter
    {
        public HistogramDistanceRangeStartFloatParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The object initializer sets Id and SubIndex directly instead of using the extension
            // methods, so this file needs no Builders.Extensions import.
            return new FloatParameterBuilder<HistogramDistanceRangeStartFloatParameter>()
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndex = 3
            };
        }
    }
}
