using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

/// <summary>
/// Device model key and typed access for <see cref="DetectionThresholdParameter"/>.
/// </summary>
public interface IDetectionThresholdParameter : ILongParameter
{
}
