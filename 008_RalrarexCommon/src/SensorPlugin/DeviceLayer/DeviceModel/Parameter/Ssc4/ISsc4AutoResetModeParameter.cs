using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;

/// <summary>
/// Device model key and typed access for <see cref="Ssc4AutoResetModeParameter"/>.
/// </summary>
public interface ISsc4AutoResetModeParameter : IStateParameter
{
}
