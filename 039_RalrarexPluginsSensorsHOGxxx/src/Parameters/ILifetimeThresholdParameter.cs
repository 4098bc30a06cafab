using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the lifetime threshold.
/// </summary>
public interface ILifetimeThresholdParameter : ILongParameter
{
}
