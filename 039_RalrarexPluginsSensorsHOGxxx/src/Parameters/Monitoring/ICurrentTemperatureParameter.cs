using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// Device model key of the current device temperature.
/// </summary>
public interface ICurrentTemperatureParameter : IFloatParameter
{
}
