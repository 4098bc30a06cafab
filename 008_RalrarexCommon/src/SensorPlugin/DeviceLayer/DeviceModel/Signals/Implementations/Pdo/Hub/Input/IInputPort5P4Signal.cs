using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// Device model key of the hub's input on port 5, pin 4.
/// </summary>
public interface IInputPort5P4Signal : IStateSignal
{
}
