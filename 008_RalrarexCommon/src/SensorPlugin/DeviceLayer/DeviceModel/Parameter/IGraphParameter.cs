using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

/// <summary>
/// Device model key and typed access for <see cref="GraphParameter"/>.
/// </summary>
public interface IGraphParameter : IArrayParameter<ulong?>
{
}
