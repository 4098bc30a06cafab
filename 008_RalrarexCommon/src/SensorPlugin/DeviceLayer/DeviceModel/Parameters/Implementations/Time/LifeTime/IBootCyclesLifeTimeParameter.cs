using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

/// <summary>
/// Device model key and typed access for <see cref="BootCyclesLifeTimeParameter"/>.
/// </summary>
public interface IBootCyclesLifeTimeParameter : ILongParameter
{
}
