using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2LogicParameter"/>.
/// </summary>
public interface ISsc2LogicParameter : IStateParameter
{
}
