using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

/// <summary>
/// Device model key and typed access for <see cref="QualityBitThresholdLongParameter"/>.
/// </summary>
public interface IQualityBitThresholdLongParameter : ILongParameter
{
}
