using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the minimum on time.
/// </summary>
public interface IMinimumOnTimeParameter : ILongParameter
{
}
