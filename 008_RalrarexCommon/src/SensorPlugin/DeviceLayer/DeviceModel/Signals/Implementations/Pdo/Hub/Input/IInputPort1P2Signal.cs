using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// Device model key and typed access for <see cref="InputPort1P2Signal"/>.
/// </summary>
public interface IInputPort1P2Signal : IStateSignal
{
}
