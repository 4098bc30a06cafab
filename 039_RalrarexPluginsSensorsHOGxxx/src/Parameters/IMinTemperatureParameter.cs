using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the minimum device temperature.
/// </summary>
public interface IMinTemperatureParameter : IFloatParameter
{
}
