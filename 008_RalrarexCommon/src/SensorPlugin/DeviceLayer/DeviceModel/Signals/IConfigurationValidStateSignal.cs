using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="ConfigurationValidStateSignal"/>.
/// </summary>
public interface IConfigurationValidStateSignal : IStateSignal
{
}
