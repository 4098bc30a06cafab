using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;

/// <summary>
/// Pulse duration of a switching signal channel.
/// </summary>
public interface ISscPulseDurationParameter : ILongParameter
{
}
