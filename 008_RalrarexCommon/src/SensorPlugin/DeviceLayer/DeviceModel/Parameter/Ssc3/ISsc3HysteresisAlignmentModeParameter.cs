using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc3;

/// <summary>
/// Device model key and typed access for <see cref="Ssc3HysteresisAlignmentModeParameter"/>.
/// </summary>
public interface ISsc3HysteresisAlignmentModeParameter : IStateParameter
{
}
