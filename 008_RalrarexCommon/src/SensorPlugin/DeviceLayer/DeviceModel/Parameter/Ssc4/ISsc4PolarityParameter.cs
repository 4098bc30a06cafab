using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;

/// <summary>
/// Device model key and typed access for <see cref="Ssc4PolarityParameter"/>.
/// </summary>
public interface ISsc4PolarityParameter : IStateParameter
{
}
