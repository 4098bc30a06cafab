namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc2;

/// <summary>
/// Reflector sensitivity hysteresis of switching signal channel 2.
/// </summary>
public interface ISsc2ReflectorSensitivityHysteresisParameter : IReflectorSensitivityHysteresisParameter
{
}
