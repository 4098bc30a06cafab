using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc3;

/// <summary>
/// Device model key and typed access for <see cref="Ssc3PulseDurationModeParameter"/>.
/// </summary>
public interface ISsc3PulseDurationModeParameter : IStateParameter
{
}
