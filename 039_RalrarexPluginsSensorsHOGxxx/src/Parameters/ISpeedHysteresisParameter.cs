using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of a speed monitor's hysteresis (speed 1 to 3).
/// </summary>
public interface ISpeedHysteresisParameter : IFloatParameter
{
}
