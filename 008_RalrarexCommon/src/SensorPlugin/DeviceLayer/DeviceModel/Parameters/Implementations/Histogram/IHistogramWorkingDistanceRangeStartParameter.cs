using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key and typed access for <see cref="HistogramWorkingDistanceRangeStartParameter"/>.
/// </summary>
public interface IHistogramWorkingDistanceRangeStartParameter : IFloatParameter
{
}
