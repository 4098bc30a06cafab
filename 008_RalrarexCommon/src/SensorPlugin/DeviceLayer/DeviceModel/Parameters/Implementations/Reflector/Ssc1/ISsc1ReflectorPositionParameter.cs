using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1ReflectorPositionParameter"/>.
/// </summary>
public interface ISsc1ReflectorPositionParameter : IReflectorPositionParameter
{
}
