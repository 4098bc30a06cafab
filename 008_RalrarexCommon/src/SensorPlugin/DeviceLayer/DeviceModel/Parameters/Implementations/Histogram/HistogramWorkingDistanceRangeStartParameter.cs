using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// The start of the working distance histogram's range (plugin 033), at sub-index 3 of its
/// histogram variable, as the other histograms' ranges stand at sub-indices 3 and 4.
/// </summary>
public class HistogramWorkingDistanceRangeStartParameter(FloatParameter parameter)
    : FloatParameterDecoratorBase(parameter), IHistogramWorkingDistanceRangeStartParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<HistogramWorkingDistanceRangeStartParameter>()
            .WithVariableId("V_WorkingDistanceHistogram")
            .WithSubIndex(3);
    }
}
