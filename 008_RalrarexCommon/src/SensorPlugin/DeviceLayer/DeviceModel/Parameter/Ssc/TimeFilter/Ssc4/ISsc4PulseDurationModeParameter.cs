using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc4;

/// <summary>
/// Device model key and typed access for <see cref="Ssc4PulseDurationModeParameter"/>.
/// </summary>
public interface ISsc4PulseDurationModeParameter : IStateParameter
{
}
