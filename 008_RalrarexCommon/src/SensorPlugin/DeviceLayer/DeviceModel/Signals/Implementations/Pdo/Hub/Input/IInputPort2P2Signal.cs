using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// Device model key and typed access for <see cref="InputPort2P2Signal"/>.
/// </summary>
public interface IInputPort2P2Signal : IStateSignal
{
}
