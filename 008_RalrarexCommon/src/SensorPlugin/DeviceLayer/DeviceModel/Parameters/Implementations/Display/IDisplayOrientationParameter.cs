using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Device model key and typed access for <see cref="DisplayOrientationParameter"/>.
/// </summary>
public interface IDisplayOrientationParameter : IStateParameter
{
}
