using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

/// <summary>
/// The speed of a rotary encoder in revolutions per minute.
/// </summary>
public interface IRpmSpeedValueSignal : INumericSignal
{
}
