using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

/// <summary>
/// Device model key and typed access for <see cref="SpeedValueSignal"/>.
/// </summary>
public interface ISpeedValueSignal : INumericSignal
{
}
