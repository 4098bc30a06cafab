using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;

/// <summary>
/// Device model key and typed access for <see cref="MaxDistanceParameter"/>.
/// </summary>
public interface IMaxDistanceParameter : ILongParameter
{
}
