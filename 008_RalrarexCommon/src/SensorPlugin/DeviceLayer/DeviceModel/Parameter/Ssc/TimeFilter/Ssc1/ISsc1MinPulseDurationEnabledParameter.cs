using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1MinPulseDurationEnabledParameter"/>.
/// </summary>
public interface ISsc1MinPulseDurationEnabledParameter : IStateParameter
{
}
