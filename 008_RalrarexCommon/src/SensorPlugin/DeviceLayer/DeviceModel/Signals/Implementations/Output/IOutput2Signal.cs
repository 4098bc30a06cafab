using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;

/// <summary>
/// Device model key and typed access for <see cref="Output2Signal"/>.
/// </summary>
public interface IOutput2Signal : IStateSignal
{
}
