using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

/// <summary>
/// Device model key and typed access for <see cref="DropoutTimeParameter"/>.
/// </summary>
public interface IDropoutTimeParameter : ILongParameter
{
}
