using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureSignal"/>.
/// </summary>
public interface ITemperatureSignal : INumericSignal
{
}
