using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="MaxDistanceParameter"/>.
/// </summary>
public interface IMaxDistanceParameter : ILongParameter
{
}
