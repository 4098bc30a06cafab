using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// Device model key of whether the temperature event is logged.
/// </summary>
public interface ITemperatureEventParameter : ILongParameter
{
}
