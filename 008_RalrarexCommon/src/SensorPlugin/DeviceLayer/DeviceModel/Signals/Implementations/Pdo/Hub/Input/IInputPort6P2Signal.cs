using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// Device model key of the hub's input on port 6, pin 2.
/// </summary>
public interface IInputPort6P2Signal : IStateSignal
{
}
