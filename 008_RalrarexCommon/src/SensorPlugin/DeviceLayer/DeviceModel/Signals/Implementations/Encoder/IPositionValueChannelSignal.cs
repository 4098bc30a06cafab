using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

/// <summary>
/// Device model key and typed access for the position value of a channel, the encoders' second
/// position signal beside <see cref="IPositionValueSignal"/>.
/// </summary>
public interface IPositionValueChannelSignal : INumericSignal
{
}
