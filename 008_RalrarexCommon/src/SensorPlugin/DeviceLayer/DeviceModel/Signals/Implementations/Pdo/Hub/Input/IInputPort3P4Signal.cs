using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// Device model key and typed access for <see cref="InputPort3P4Signal"/>.
/// </summary>
public interface IInputPort3P4Signal : IStateSignal
{
}
