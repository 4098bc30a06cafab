using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="DisplayOrientationParameter"/>.
/// </summary>
public interface IDisplayOrientationParameter : IStateParameter
{
}
