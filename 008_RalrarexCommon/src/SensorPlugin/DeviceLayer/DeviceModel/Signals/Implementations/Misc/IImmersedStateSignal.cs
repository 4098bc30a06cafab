using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="ImmersedStateSignal"/>.
/// </summary>
public interface IImmersedStateSignal : IStateSignal
{
}
