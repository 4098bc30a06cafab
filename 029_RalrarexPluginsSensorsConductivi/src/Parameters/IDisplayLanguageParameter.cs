using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="DisplayLanguageParameter"/>.
/// </summary>
public interface IDisplayLanguageParameter : IStateParameter
{
}
