using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Device model key and typed access for <see cref="BacklightIntensityParameter"/>.
/// </summary>
public interface IBacklightIntensityParameter : IStateParameter
{
}
