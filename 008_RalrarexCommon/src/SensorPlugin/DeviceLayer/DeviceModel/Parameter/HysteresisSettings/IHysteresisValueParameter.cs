using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Hysteresis;

/// <summary>
/// Device model key and typed access for <see cref="HysteresisValueParameter"/>.
/// </summary>
public interface IHysteresisValueParameter : IFloatParameter
{
}
