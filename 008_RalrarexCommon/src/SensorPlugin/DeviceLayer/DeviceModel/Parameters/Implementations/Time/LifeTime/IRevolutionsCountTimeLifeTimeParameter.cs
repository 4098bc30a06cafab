using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

/// <summary>
/// Device model key and typed access for <see cref="RevolutionsCountTimeLifeTimeParameter"/>.
/// </summary>
public interface IRevolutionsCountTimeLifeTimeParameter : ILongParameter
{
}
