using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// The end of the working distance histogram's range (plugin 033), at sub-index 4 of its
/// histogram variable, as the other histograms' ranges stand at sub-indices 3 and 4.
/// </summary>
public class HistogramWorkingDistanceRangeEndParameter(FloatParameter parameter)
    : FloatParameterDecoratorBase(parameter), IHistogramWorkingDistanceRangeEndParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<HistogramWorkingDistanceRangeEndParameter>()
            .WithVariableId("V_WorkingDistanceHistogram")
            .WithSubIndex(4);
    }
}
