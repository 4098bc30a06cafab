using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key and typed access for <see cref="HistogramWorkingDistanceRangeEndParameter"/>.
/// </summary>
public interface IHistogramWorkingDistanceRangeEndParameter : IFloatParameter
{
}
