using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc2;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2ReleaseDelayEnabledParameter"/>.
/// </summary>
public interface ISsc2ReleaseDelayEnabledParameter : IStateParameter
{
}
