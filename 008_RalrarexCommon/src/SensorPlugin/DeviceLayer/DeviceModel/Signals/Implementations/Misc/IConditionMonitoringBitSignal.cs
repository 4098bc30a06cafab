using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;

/// <summary>
/// The condition monitoring bit of the process data: set when the device reports a condition
/// that needs attention.
/// </summary>
public interface IConditionMonitoringBitSignal : IStateSignal
{
}
