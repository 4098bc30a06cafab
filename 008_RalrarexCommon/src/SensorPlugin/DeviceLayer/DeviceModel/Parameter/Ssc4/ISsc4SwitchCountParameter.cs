using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;

/// <summary>
/// Device model key and typed access for <see cref="Ssc4SwitchCountParameter"/>.
/// </summary>
public interface ISsc4SwitchCountParameter : ILongParameter
{
}
