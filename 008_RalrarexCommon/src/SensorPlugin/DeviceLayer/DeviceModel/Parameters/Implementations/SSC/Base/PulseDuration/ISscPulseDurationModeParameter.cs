using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;

/// <summary>
/// Pulse duration mode of a switching signal channel.
/// </summary>
public interface ISscPulseDurationModeParameter : ILongParameter
{
}
