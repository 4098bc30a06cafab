namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc2;

/// <summary>
/// Reflector position of switching signal channel 2.
/// </summary>
public interface ISsc2ReflectorPositionParameter : IReflectorPositionParameter
{
}
