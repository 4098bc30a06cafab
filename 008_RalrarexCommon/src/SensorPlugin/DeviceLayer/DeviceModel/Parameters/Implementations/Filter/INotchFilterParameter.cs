using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;

/// <summary>
/// Device model key and typed access for <see cref="NotchFilterParameter"/>.
/// </summary>
public interface INotchFilterParameter : ILongParameter
{
}
