using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector;

/// <summary>
/// Reflector sensitivity of a switching signal channel.
/// </summary>
public interface IReflectorSensitivityParameter : IFloatParameter
{
}
