using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// Device model key and typed access for <see cref="ThresholdPeakDetectionOffParameter"/>.
/// </summary>
public interface IThresholdPeakDetectionOffParameter : ILongParameter
{
}
