using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="EnvironmentalTemperatureParameter"/>.
/// </summary>
public interface IEnvironmentalTemperatureParameter : IFloatParameter
{
}
