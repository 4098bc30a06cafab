using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

/// <summary>
/// Device model key of a CSC output signal, switched from the process data out group. No sensor in
/// the tree names its process data.
/// </summary>
public interface ICscSignal : IPdoSignal<bool>
{
}
