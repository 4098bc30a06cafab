using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc2;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2PulseDurationModeParameter"/>.
/// </summary>
public interface ISsc2PulseDurationModeParameter : IStateParameter
{
}
