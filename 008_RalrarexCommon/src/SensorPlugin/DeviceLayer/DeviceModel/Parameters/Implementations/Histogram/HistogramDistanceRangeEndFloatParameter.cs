/*
 * Wraps a float parameter as the histogram distance range end and exposes a builder preset with
 * its device id and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramDistanceRangeEndFloatParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IHistogramDistanceRangeEndFloatParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call returns a new builder, so callers never share its settings.
        return new FloatParameterBuilder<HistogramDistanceRangeEndFloatParameter>
        {
            Id = "V_ProcessValue1ResetableHistogram",
            SubIndex = 4
        };
    }
}
