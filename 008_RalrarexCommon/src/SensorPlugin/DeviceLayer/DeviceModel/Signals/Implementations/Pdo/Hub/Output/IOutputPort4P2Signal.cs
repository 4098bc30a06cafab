using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;

/// <summary>
/// Device model key of the hub's output on port 4, pin 2, which the hub view switches.
/// </summary>
public interface IOutputPort4P2Signal : IPdoSignal<bool>
{
}
