using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="LowEdgeParameter"/>.
/// </summary>
public interface ILowEdgeParameter : ILongParameter
{
}
