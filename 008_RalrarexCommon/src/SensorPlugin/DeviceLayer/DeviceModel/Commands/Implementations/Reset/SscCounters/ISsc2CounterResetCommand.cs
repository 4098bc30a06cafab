using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2CounterResetCommand"/>.
/// </summary>
public interface ISsc2CounterResetCommand : ISscCounterResetCommand
{
}
