using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;

/// <summary>
/// Device model key and typed access for <see cref="Ssc4SwitchModeParameter"/>.
/// </summary>
public interface ISsc4SwitchModeParameter : IStateParameter
{
}
