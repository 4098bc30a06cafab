using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;

/// <summary>
/// Device model key and typed access for <see cref="DistanceValueSignal"/>.
/// </summary>
public interface IDistanceValueSignal : INumericSignal
{
}
