using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

/// <summary>
/// Device model key and typed access for <see cref="OutputFilterTimeParameter"/>.
/// </summary>
public interface IOutputFilterTimeParameter : ILongParameter
{
}
