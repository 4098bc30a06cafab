namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

/// <summary>
/// Alignment of the hysteresis of a switching signal channel.
/// </summary>
public interface ISscHysteresisAlignmentModeParameter : IStateParameter
{
}
