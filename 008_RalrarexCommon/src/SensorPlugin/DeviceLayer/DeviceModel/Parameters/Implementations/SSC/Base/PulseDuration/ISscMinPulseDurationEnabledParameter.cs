namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;

/// <summary>
/// Whether the minimum pulse duration of a switching signal channel is on.
/// </summary>
public interface ISscMinPulseDurationEnabledParameter : IStateParameter
{
}
