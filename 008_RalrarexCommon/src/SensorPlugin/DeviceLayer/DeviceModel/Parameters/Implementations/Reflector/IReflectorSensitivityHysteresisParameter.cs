using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector;

/// <summary>
/// Reflector sensitivity hysteresis of a switching signal channel.
/// </summary>
public interface IReflectorSensitivityHysteresisParameter : IFloatParameter
{
}
