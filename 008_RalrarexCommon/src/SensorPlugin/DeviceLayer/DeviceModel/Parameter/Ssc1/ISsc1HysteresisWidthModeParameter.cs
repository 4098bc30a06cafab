using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1HysteresisWidthModeParameter"/>.
/// </summary>
public interface ISsc1HysteresisWidthModeParameter : IStateParameter
{
}
