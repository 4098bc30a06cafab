using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the minimum temperature setting.
/// </summary>
public interface IMinTemperatureSettingsParameter : IFloatParameter
{
}
