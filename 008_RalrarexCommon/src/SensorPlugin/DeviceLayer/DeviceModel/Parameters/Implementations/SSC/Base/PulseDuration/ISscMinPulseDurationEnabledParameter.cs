using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;

/// <summary>
/// Whether the minimum pulse duration of a switching signal channel is on.
/// </summary>
public interface ISscMinPulseDurationEnabledParameter : ILongParameter
{
}
