using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of a speed monitor's delay (speed 1 to 3).
/// </summary>
public interface ISpeedDelayParameter : ILongParameter
{
}
