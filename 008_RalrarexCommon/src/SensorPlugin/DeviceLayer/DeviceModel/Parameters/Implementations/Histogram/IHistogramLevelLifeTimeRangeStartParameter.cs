using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key and typed access for <see cref="HistogramLevelLifeTimeRangeStartParameter"/>.
/// </summary>
public interface IHistogramLevelLifeTimeRangeStartParameter : IFloatParameter
{
}
