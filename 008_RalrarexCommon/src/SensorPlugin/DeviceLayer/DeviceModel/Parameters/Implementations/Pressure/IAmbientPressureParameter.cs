using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;

/// <summary>
/// Device model key and typed access for <see cref="AmbientPressureParameter"/>.
/// </summary>
public interface IAmbientPressureParameter : IFloatParameter
{
}
