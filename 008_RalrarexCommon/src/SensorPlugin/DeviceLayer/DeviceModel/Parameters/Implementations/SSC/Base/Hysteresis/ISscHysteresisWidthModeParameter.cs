namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

/// <summary>
/// Width mode of the hysteresis of a switching signal channel.
/// </summary>
public interface ISscHysteresisWidthModeParameter : IStateParameter
{
}
