using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc2;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2HysteresisWidthModeParameter"/>.
/// </summary>
public interface ISsc2HysteresisWidthModeParameter : IStateParameter
{
}
