using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

/// <summary>
/// Device model key and typed access for <see cref="ResponseDelayParameter"/>.
/// </summary>
public interface IResponseDelayParameter : ILongParameter
{
}
